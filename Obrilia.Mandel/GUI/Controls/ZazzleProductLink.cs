/*
 * Shows one product line for an image as a picture, a name link and a price link, with the picture
 * and price fetched off the UI thread. Populate must be called first: it stores the product line,
 * file name and uiid, points each link and the picture's Tag at the image-specific URL, then
 * starts the BackgroundWorker. worker_DoWork fills imageToDisplay and price, which
 * worker_RunWorkerCompleted then applies to the controls on the UI thread before raising
 * DisplayCompleted. Clicking a link or the picture opens its stored URL with Process.Start.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Media;
using Obrilia.Mandel.App.Enum;
using System.ComponentModel;
using System.Diagnostics;

namespace Obrilia.Mandel.GUI.Controls
{
    public partial class ZazzleProductLink : UserControl
    {
        /// <summary>
        /// One worker per control, so calling Populate again while a load is still running makes
        /// RunWorkerAsync throw.
        /// </summary>
        private BackgroundWorker worker;
        private Image imageToDisplay;
        private ZazzleProductLines productLine;

        /// <summary>
        /// Stays empty until the worker sets it, so a first load that fails before then shows just
        /// "from ".
        /// </summary>
        private string price = "";

        private string filename = "";
        private string uiid = "";

        /// <summary>
        /// Invoked once the product line information has been loaded from the web
        /// </summary>
        public event EventHandler DisplayCompleted;

        protected void OnDisplayCompleted(EventArgs args)
        {
            if (DisplayCompleted != null)
                DisplayCompleted(this, args);
        }

        public ZazzleProductLink()
        {
            InitializeComponent();
            this.worker = new BackgroundWorker();
            this.worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.worker_RunWorkerCompleted);
            this.worker.DoWork += new DoWorkEventHandler(this.worker_DoWork);
        }

        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on a pool thread, so it only sets fields; the controls are updated in the
            // completed handler.
            this.imageToDisplay = this.productLine.ProductImage(uiid);
            this.price = productLine.Price;
        }

        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // With no image, or a failed load, an error label takes the picture's place.
            if (e.Error != null) this.imageToDisplay = null;
            if (this.imageToDisplay == null)
            {
                lblError.Text = "Picture not Available";
                lblError.Visible = true;
                pictureBox1.Visible = false;
            }
            else
                this.pictureBox1.Image = this.imageToDisplay;

            this.lnklblPrice.Text = "from " + price;


            OnDisplayCompleted(new EventArgs());

            LinkLabel.Link link = new LinkLabel.Link();
            link.LinkData = this.productLine.ImageSpecificURL(filename);
            lnklblPrice.Links.Clear();
            lnklblPrice.Links.Add(link);
        }

        internal void Populate(ZazzleProductLines productLine, string filename, string uiid)
        {
            this.productLine = productLine;
            this.uiid = uiid;
            this.filename = filename;
            this.lnklblProduct.Text = productLine.HumanName;
            LinkLabel.Link listLink = new LinkLabel.Link();
            listLink.LinkData = this.productLine.ImageSpecificURL(filename);
            this.lnklblProduct.Links.Clear();
            this.lnklblProduct.Links.Add(listLink);

            LinkLabel.Link picLink = new LinkLabel.Link();
            picLink.LinkData = this.productLine.ImageSpecificURL(filename);
            this.lnklblPrice.Links.Clear();
            this.lnklblPrice.Links.Add(picLink);

            this.pictureBox1.Tag = this.productLine.ImageSpecificURL(filename);

            // Must come last, after productLine and uiid are stored, because worker_DoWork reads
            // them.
            this.worker.RunWorkerAsync();
        }

        private void lnklblProduct_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Each check guards the next: a missing link, null data or an empty string opens
            // nothing.
            if (e.Link != null)
                if (e.Link.LinkData != null)
                    if (e.Link.LinkData.ToString() != "")
                        Process.Start(e.Link.LinkData.ToString());
        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {
            if (pictureBox1.Tag != null)
                if (pictureBox1.Tag.ToString() != "")
                    Process.Start(pictureBox1.Tag.ToString());
        }
    }
}
