/*
 * Lets the user start a series of images, each zoomed in at random from the last, stopping by
 * target magnification, image count or clock time, as picked in cboStopMode. Picking a mode shows
 * one of several settings group boxes that share one screen position. Engine notifications and the
 * panel clock tick feed a few refresh methods, which clamp limits against the current
 * magnification and Settings.Default.MaximumMagnification and recompute the derived zoom or final
 * magnification labels. Start hands the active group's values to engine.DrawRandomSequence, and
 * while a random series runs the progress group shows the engine's live figures.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Obrilia.Basics.Controls;
using Obrilia.Basics.ExtensionMethods;
using Obrilia.Mandel.Engine.Application;
using Obrilia.Mandel.Properties;

namespace Obrilia.Mandel.GUI.Plugins {
	public partial class RandomExplorePlugin : ControlPanelPlugin {

		/// <summary>
		/// Starts different from the mode for combo index 0, so setting that index in the
		/// constructor counts as a change and the target magnification panel is shown; if they
		/// matched, the handler would skip and every designer panel would stay visible.
		/// </summary>
		DetermineStopMode stopMode = DetermineStopMode.NumberOfImages;

		internal RandomExplorePlugin(ApplicationEngine engine, ControlPanel panel)
			: base(engine, panel) {
			this.InitializeComponent();
			// Setting the index raises cboStopMode_SelectedIndexChanged, which picks the starting
			// mode and its panel.
			this.cboStopMode.SelectedIndex = 0;
		}


		/// <summary>
		/// Enabling comes first, then limits are clamped, then the running labels are refreshed.
		/// </summary>
		internal override void EngineApplicationStateChanged(ApplicationStateChangedArgs args) {
			this.setPanelEnabledState();
			this.updateControlLimits();
			this.displayRunningData();
		}

		internal override string HelpURL { get { return "/help/3.0/advfeat/tools/random.htm"; } }

		internal override void EngineCurrentContentChanged(CurrentContentChangedArgs args) {
			this.updateControlLimits();
			this.displayRunningData();
		}


		internal override void EngineOperationProgressUpdated(OperationProgressUpdatedArgs args) {
			this.displayRunningData();
		}

		/// <summary>
		/// Each clock tick moves the earliest allowed stop time forward.
		/// </summary>
		internal override void ControlPanelClockTick() { this.setMinimumStopTime(); }


		internal override void PluginNowCurrent() {
			this.updateControlLimits();
			this.displayRunningData();
			this.setPanelEnabledState();
		}

		private void setPanelEnabledState() {
			// Only these three panels follow the idle state; panelBenchmark and panelAuto are left
			// as they are.
			this.panelNumberImages.Enabled = this.panelTargetMagn.Enabled = this.panelTimeElapsed.Enabled = this.engine.State.Category == ApplicationStateCategory.Idle;
		}


		/// <summary>
		/// Maxima and derived figures change only while idle, but button states are refreshed in
		/// every state.
		/// </summary>
		private void updateControlLimits() {

			if (this.engine.State.Category == ApplicationStateCategory.Idle) {
				this.nudBench_ZoomFactor.Maximum = this.nudNumber_ZoomFactor.Maximum = (decimal)(this.getMaximumSingleZoom());
				this.nudTime_Magn.Maximum = (decimal)(this.getMaximumSingleZoom());

				// A target below the current magnification is reset to twice it, e.g. current
				// 1,000 gives 2,000.
				if (this.tbxTarget_Magn.NumericValue < this.engine.CurrentQuad.Magnification) this.tbxTarget_Magn.NumericValue = this.engine.CurrentQuad.Magnification * 2.0;
				this.setNumberImagesAndMagnification();
				this.setZoomEachTime();
			}

			this.enableButtons();
		}

		/// <summary>
		/// Uses the smaller image side divided by the integer in
		/// Resources.RandomSmallestNextRegion; e.g. 640 by 480 with a resource of 10 gives 48.
		/// int.Parse throws if that resource is not integer text.
		/// </summary>
		private double getMaximumSingleZoom() {
			return (this.engine.CurrentQuad.XRes < this.engine.CurrentQuad.YRes ? this.engine.CurrentQuad.XRes : this.engine.CurrentQuad.YRes) / int.Parse(Resources.RandomSmallestNextRegion);
		}


		private void enableButtons() {
			this.btnCancel.Enabled = this.engine.CancelAllowed;
			// In NumberOfImages mode a count of zero means no image fits under the maximum
			// magnification, so Start stays disabled.
			this.btnGo.Enabled = this.engine.State.Category == ApplicationStateCategory.Idle && (this.stopMode != DetermineStopMode.NumberOfImages || this.tbxNumber_ImageCount.NumericValue != 0.0);
		}


		internal override string DisplayName { get { return "Random Explorer"; } }

		internal override Image Icon { get { return Resources.plugin_Random; } }


		#region Stop Mode Stuff 
		private void cboStopMode_SelectedIndexChanged(object sender, EventArgs e) {
			// An index outside 0 to 2 falls back to TargetMagnification.
			DetermineStopMode newStopMode = DetermineStopMode.TargetMagnification;

			switch (this.cboStopMode.SelectedIndex) {
				case 0:
					newStopMode = DetermineStopMode.TargetMagnification; break;
				case 1:
					newStopMode = DetermineStopMode.NumberOfImages; break;
				case 2:
					newStopMode = DetermineStopMode.TimeElapsed; break;
			}

			if (this.stopMode != newStopMode) {
				this.SuspendLayout();
				// All panels sit at the same location, so every one is hidden before the chosen
				// one is shown; the two panels with no matching mode stay hidden.
				this.panelBenchmark.Visible = this.panelTargetMagn.Visible = this.panelTimeElapsed.Visible = this.panelNumberImages.Visible = this.panelAuto.Visible = false;
				this.stopMode = newStopMode;
				switch (this.stopMode) {
					case DetermineStopMode.TimeElapsed:
						this.panelTimeElapsed.Visible = true; break;
					case DetermineStopMode.TargetMagnification:
						this.panelTargetMagn.Visible = true; break;
					case DetermineStopMode.NumberOfImages:
						this.panelNumberImages.Visible = true; break;
				}
				this.ResumeLayout();
			}
		}
		#endregion


		#region Target Magnification Handling
		private void tbxTarget_NumberImages_NumericValueChanged(object sender, EventArgs e) {
			// A count of at least 1 keeps the 1/count exponent in calculateZoomEach finite.
			if (this.tbxTarget_NumberImages.NumericValue < 1) this.tbxTarget_NumberImages.NumericValue = 1;
			this.setZoomEachTime();
		}

		private void tbxTarget_Magn_NumericValueChanged(object sender, EventArgs e) {
			// A target below the current magnification becomes twice it, and one above the maximum
			// is capped there.
			if (this.tbxTarget_Magn.NumericValue < this.engine.CurrentQuad.Magnification) this.tbxTarget_Magn.NumericValue = this.engine.CurrentQuad.Magnification * 2.0;
			if (this.tbxTarget_Magn.NumericValue > Settings.Default.MaximumMagnification) this.tbxTarget_Magn.NumericValue = Settings.Default.MaximumMagnification;

			this.setZoomEachTime();
		}


		private void setZoomEachTime() {
			if (this.engine.State.Category == ApplicationStateCategory.Idle) {
				double zoomEach = this.calculateZoomEach();
				// When one step would zoom too far, the count is raised to ceil(log total / log
				// max step); e.g. total 1,000 with max step 10 gives 3 images of 10 x each, where
				// 2 images would need 31.6 x.
				if (zoomEach > this.getMaximumSingleZoom()) {
					this.tbxTarget_NumberImages.NumericValue = Math.Ceiling(Math.Log(this.getTotalZoom()) / Math.Log(this.getMaximumSingleZoom()));
					zoomEach = this.calculateZoomEach();
				}

				this.lblTarget_ZoomEachTimeValue.Text = this.formatRandomZoomFactor(zoomEach);
			}
		}

		private double calculateZoomEach() {
			// The count-th root of the total zoom; e.g. 1,000 over 3 images gives 10 per image.
			return Math.Pow(this.getTotalZoom(), 1 / this.tbxTarget_NumberImages.NumericValue);
		}


		private double getTotalZoom() {
			double currentMagn = this.engine.CurrentQuad.Magnification;
			// Ratio of target to current magnification; e.g. 1,000,000 from 1,000 is a total zoom
			// of 1,000.
			return this.tbxTarget_Magn.NumericValue / currentMagn;
		}
		#endregion


		#region Target Number of Images Controls
		private void tbxNumber_ImageCount_NumericValueChanged(object sender, EventArgs e) {
			// Clamping and recalculation come first because recalculation may cut the count to
			// zero, which the error icon then reports; an empty message clears it.
			this.setMinimumNumberImages();
			this.setNumberImagesAndMagnification();
			if (this.tbxNumber_ImageCount.NumericValue == 0) {
				this.errProv_NumberZero.SetError(this.tbxNumber_ImageCount, "The number of images to draw has been set to Zero " +
				"\r\nbecause you cannot draw any images, zooming in by " +
				"\r\nthis amount, without exceeding the maximum allowed " +
				"\r\nmagnification of ten to the power " + Resources.MaxMag);
			} else { this.errProv_NumberZero.SetError(this.tbxNumber_ImageCount, ""); }
		}

		private void setMinimumNumberImages() {
			if (this.tbxNumber_ImageCount.NumericValue < 0) { this.tbxNumber_ImageCount.NumericValue = 0; }
			// Zero is raised to one only if a single zoom from the current view stays under the
			// maximum; otherwise zero is kept to signal that nothing can be drawn.
			if (this.tbxNumber_ImageCount.NumericValue == 0 && this.engine.CurrentQuad.Magnification * (double)this.nudNumber_ZoomFactor.Value < Settings.Default.MaximumMagnification) { this.tbxNumber_ImageCount.NumericValue = 1.0; }
		}


		private void nudNumber_ZoomFactor_ValueChanged(object sender, EventArgs e) {
			this.setMinimumNumberImages();
			this.setNumberImagesAndMagnification();
		}
		#endregion


		#region Target Number of Images Handling
		private void setNumberImagesAndMagnification() {

			double finalMagn = this.calculateFinalMagnification();
			// A NaN or over-limit result replaces the count with the largest that fits and
			// recalculates; e.g. current 1,000,000, factor 2 and maximum 1e9 give 9 images and
			// 512,000,000.
			if (double.IsNaN(finalMagn) || finalMagn > Settings.Default.MaximumMagnification) {
				this.tbxNumber_ImageCount.NumericValue = this.calculateAllowedNumberImages();
				finalMagn = this.calculateFinalMagnification();
			}

			this.lblNumber_FinalMagnValue.Text = finalMagn.ToString("#,###");
			this.enableButtons();
		}

		private double calculateFinalMagnification() {
			return (Math.Pow((double)this.nudNumber_ZoomFactor.Value, this.tbxNumber_ImageCount.NumericValue) * (this.engine.CurrentQuad.Magnification)).RoundToSigFigs(4);
		}

		private int calculateAllowedNumberImages() {
			double maxMagn = Settings.Default.MaximumMagnification;
			double currMagn = this.engine.CurrentQuad.Magnification;
			// Floor keeps factor^count times current magnification at or below the maximum.
			return (int)Math.Floor(Math.Log(maxMagn / currMagn) / Math.Log((double)this.nudNumber_ZoomFactor.Value));
		}
		#endregion


		#region Time Controls
		private void setMinimumStopTime() {
			if (this.engine.State.Category == ApplicationStateCategory.Idle) {
				// While idle, the earliest selectable stop time is 30 seconds ahead of now.
				this.dteTime_Stop.MinDate = DateTime.Now + TimeSpan.FromSeconds(30);
			}
		}
		#endregion


		#region Benchmark Controls
		private void nudBench_ZoomFactor_ValueChanged(object sender, EventArgs e) {
			this.setMinimumNumberImage_Benchmark();
			this.setNumberImagesAndMagnification_Benchmark();
		}

		private void tbxBench_ImageCount_NumericValueChanged(object sender, EventArgs e) {
			this.setMinimumNumberImage_Benchmark();
			this.setNumberImagesAndMagnification_Benchmark();
			if (this.tbxBench_ImageCount.NumericValue == 0) {
				this.errProv_NumberZero.SetError(this.tbxBench_ImageCount, "The number of images to draw has been set to Zero " +
				"\r\nbecause you cannot draw any images, zooming in by " +
				"\r\nthis amount, without exceeding the maximum allowed " +
				"\r\nmagnification of ten to the power " + Resources.MaxMag);
			} else { this.errProv_NumberZero.SetError(this.tbxBench_ImageCount, ""); }
		}

		private void setMinimumNumberImage_Benchmark() {
			// Benchmark counts assume a start at magnification 1, so the zero test compares the
			// factor itself with the maximum.
			if (this.tbxBench_ImageCount.NumericValue < 0) { this.tbxBench_ImageCount.NumericValue = 0; }
			if (this.tbxBench_ImageCount.NumericValue == 0 && (double)this.nudBench_ZoomFactor.Value < Settings.Default.MaximumMagnification) { this.tbxBench_ImageCount.NumericValue = 1.0; }
		}


		private void setNumberImagesAndMagnification_Benchmark() {

			double finalMagn = this.calculateFinalMagnification_Benchmark();
			if (double.IsNaN(finalMagn) || finalMagn > Settings.Default.MaximumMagnification) {
				// Unlike the number-of-images handler, no label is updated here; only the count is
				// cut back.
				this.tbxBench_ImageCount.NumericValue = this.calculateAllowedNumberImage_Benchmark();
			}

			this.enableButtons();
		}

		private double calculateFinalMagnification_Benchmark() {
			// The first benchmark image is at magnification 1, so the exponent is count minus 1;
			// e.g. factor 2 with 10 images gives 512.
			return (Math.Pow((double)this.nudBench_ZoomFactor.Value, (this.tbxBench_ImageCount.NumericValue - 1))).RoundToSigFigs(4);
		}

		private int calculateAllowedNumberImage_Benchmark() {
			double maxMagn = Settings.Default.MaximumMagnification;
			double currMagn =  1;
			// The +1 adds the unzoomed first image; e.g. maximum 1e9 with factor 10 gives 9 + 1 =
			// 10 images, the last at 1e9.
			return (int)Math.Floor(Math.Log(maxMagn / currMagn) / Math.Log((double)this.nudBench_ZoomFactor.Value)) + 1;
		}
		#endregion


		#region Auto Controls
		private void ntbxAuto_Magn_NumericValueChanged(object sender, EventArgs e) {
			// Only the upper bound is enforced for this target.
			if (this.ntbxAuto_Magn.NumericValue > Settings.Default.MaximumMagnification) this.ntbxAuto_Magn.NumericValue = Settings.Default.MaximumMagnification;
		}
		#endregion


		private void displayRunningData() {
			// The progress group and its labels are visible only while the engine is in the
			// RandomSeries state.
			this.lblRunning_DrawnSoFarHeading.Visible = this.lblRunning_DrawnSoFarValue.Visible = this.lblRunning_StopAtHeading.Visible = this.lblRunning_StopAtValue.Visible = this.lblRunning_ZoomEachTimeHeading.Visible = this.lblRunning_ZoomEachTimeValue.Visible = this.gpbxCurrentlyDrawing.Visible = this.engine.State.Category == ApplicationStateCategory.RandomSeries;
			if (this.engine.State.Category == ApplicationStateCategory.RandomSeries) {
				this.lblRunning_ZoomEachTimeValue.Text = this.formatRandomZoomFactor(this.engine.RandomZoomFactor);
				// A time-based stop reads "at" when ForceRandomStop is set and "after" otherwise,
				// followed by the stop time; a count-based stop reads "after N images".
				this.lblRunning_StopAtValue.Text = this.engine.StopRandomByTime ? (this.engine.ForceRandomStop ? "at " : "after ") + this.engine.StopRandomImages.ToString("dd/MM/yyyy HH:mm:ss") : "after " + this.engine.NumberRandomImages + " images";
				this.lblRunning_DrawnSoFarValue.Text = this.engine.RandomImagesDrawn.ToString();
				this.gpbxCurrentlyDrawing.Text = "Currently Drawing Random Images";
			}
		}

		private string formatRandomZoomFactor(double zoomFactor) {
			// Factors below 1.0000001 show as "1"; from 2 up, at most three decimals are shown.
			// Between those, only the part above 1 is rounded to three significant figures, e.g.
			// 1.0234567 shows as "1.0235 x", so small zooms keep their detail.
			if (!(zoomFactor < 1.0000001)) {
				if (!(zoomFactor < 2.0)) { return zoomFactor.ToString("0.### x"); } else {
					return (MathExtension.RoundToSigFigs(zoomFactor - 1.0, 3) + 1.0).ToString() + " x";
				}
			}
			return "1";
		}


		private void btnGo_Click(object sender, EventArgs e) {

			// Number and target modes pass a zoom factor and an image count, the target zoom being
			// recomputed from the fields; time mode passes a factor, the stop time and the
			// cancel-at-stop flag.
			switch (this.stopMode) {
				case DetermineStopMode.NumberOfImages:
					this.engine.DrawRandomSequence((double)this.nudNumber_ZoomFactor.Value, (int)this.tbxNumber_ImageCount.NumericValue);
					break;
				case DetermineStopMode.TargetMagnification:
					this.engine.DrawRandomSequence(this.calculateZoomEach(), (int)this.tbxTarget_NumberImages.NumericValue);
					break;
				case DetermineStopMode.TimeElapsed:
					this.engine.DrawRandomSequence((double)this.nudTime_Magn.Value, this.dteTime_Stop.Value, this.chkTime_CancelAtStop.Checked);
					break;
			}
		}

		/// <summary>
		/// One member for each of the three combo items, mapped by the switch in
		/// cboStopMode_SelectedIndexChanged.
		/// </summary>
		private enum DetermineStopMode {
			TargetMagnification, NumberOfImages, TimeElapsed
		}



		private void btnCancel_Click(object sender, EventArgs e) { this.engine.CancelOperation(); }

	}
}
