using System;
using System.Linq;
using System.Drawing;
using System.Net;
using System.IO;
using System.ComponentModel;

namespace Obrilia.Basics
{
	/// <summary>
	/// This class allows the saving of an image to either a file or an FTP server asynchronously.  It takes an image
	///		and converts it to a memorystream in the format given by the file extension, then begins a worker thread
	///		to do the writing.
	/// Usage is like:
	/// image = new Bitmap(1000, 200,PixelFormat.Format32bppRgb);
    /// isa = new ImageSave();
    /// isa.ImageSaveComplete += new EventHandler(isa_ImageSaveComplete);
    /// isa.ImageSaveProgress += new EventHandler(isa_ImageSaveProgress);
    /// isa.SaveImage(image, "C:\\temp\\test2.jpg");
	/// </summary>
	public class ImageSave
	{
		#region Events

		public event EventHandler ImageSaveComplete;

		protected void OnImageSaveComplete(EventArgs args)
		{
			if (ImageSaveComplete != null)
			{
				ImageSaveComplete(this, args);
			}
		}

		public event EventHandler ImageSaveProgress;

		protected void OnImageSaveProgress(EventArgs args)
		{
			if (ImageSaveProgress != null)
			{
				ImageSaveProgress(this, args);
			}
		}

		#endregion

		#region Instance Variables


		/// <summary>
		/// Keeps track of whether a save is busy
		/// </summary>
		public bool IsBusy { get; private set; }

		/// <summary>
		/// When a save finishes, this gives the error message, if any
		/// </summary>
		public string LastErrorMessage { get; private set; }

		/// <summary>
		/// Timestamp; set at the beginning of an asynchronous save
		/// </summary>
		public DateTime LastSaveStarted { get; private set; }

		/// <summary>
		/// threadsafety
		/// </summary>
		private object lockObject = new object();

		/// <summary>
		/// The number of bytes that will be written at a time.  The smaller this is, the more often the
		///		progress is reported.  Since the FTP writing is done via a Stream, it might internally write
		///		in larger chunks, however.
		/// </summary>
		private int bytesAtATime = 1000000;

		/// <summary>
		/// Percent complete of the asynchronous write
		/// </summary>
		public int ProgressPercent { get; private set; }

		#endregion


		#region FileWriting Specific Variables

		private string username;
		private string password;
		private string ftpServer = "";
		private byte[] imageAsByteArray;
		private string fileName;

		/// <summary>
		/// BackgroundWorker for doing the image uploading
		/// </summary>
		private BackgroundWorker worker;

		#endregion


		#region Constructors

        /// <summary>
        /// Constructor for FTP.  Leaving off the ftpServer name will write to a file.
        /// </summary>
        /// <param name="ftpServer">name of ftp server (eg ftp://localhost), to write to local file, omit this.</param>
        /// <param name="username">username of FTP server</param>
        /// <param name="password">password of FTP server</param>
        public ImageSave(string ftpServer, string username, string password) :this()
        {
            this.ftpServer = ftpServer;
            this.username = username;
            this.password = password;
            // FTP writes go out in 2000-byte chunks, so progress is reported far more often than
            // for local files.
            this.bytesAtATime = 2000;
        }

        public ImageSave()
        {
            worker = new BackgroundWorker();
            worker.WorkerSupportsCancellation = true;
            worker.WorkerReportsProgress = true;
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
            worker.ProgressChanged += new ProgressChangedEventHandler(worker_ProgressChanged);
            worker.DoWork += new DoWorkEventHandler(worker_DoWork);
            IsBusy = false;
            LastErrorMessage = "";
        }

		#endregion


		#region Asynchronous Work

		void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			OnImageSaveProgress(new EventArgs());
		}

		/// <summary>
		/// Runs on the worker thread. Errors are stored in LastErrorMessage instead of thrown, so
		/// the completed handler still runs.
		/// </summary>
		void worker_DoWork(object sender, DoWorkEventArgs e)
		{
			Stream reqStream = null;
			try
			{
				ProgressPercent = 0;
				worker.ReportProgress(ProgressPercent);
				// An empty server name means a local file, and fileName is then a path rather than
				// a name on the server.
				if (ftpServer == "")
				{
					FileInfo outFile = new FileInfo(fileName);
					reqStream = outFile.Create();
				}
				else
				{
					FtpWebRequest request = (FtpWebRequest)WebRequest.Create(ftpServer + "/" + fileName);
					request.Method = WebRequestMethods.Ftp.UploadFile;
					request.Credentials = new NetworkCredential(username, password);
					request.UseBinary = true;
					request.UsePassive = true;
					request.KeepAlive = false;
					request.Timeout = 30000;
					reqStream = request.GetRequestStream();
				}
				long startPos = 0;
				byte[] buff;
				// Cancellation is checked only between chunks, so one more chunk may still be
				// written after CancelAsync.
				while (startPos < imageAsByteArray.Length && !worker.CancellationPending)
				{
					long howMany = imageAsByteArray.Length - startPos;
					if (howMany > bytesAtATime)
					{
						howMany = bytesAtATime;
					}
					buff = new byte[howMany];
					Array.Copy(imageAsByteArray, startPos, buff, 0, howMany);					
					reqStream.Write(buff, 0, (int) howMany);
					reqStream.Flush();
					startPos += howMany;
					// Ceiling means any partial write shows at least 1%; e.g. 2000 of 500000 bytes
					// gives 1.
					this.ProgressPercent = (int) Math.Ceiling((startPos * 100.0) / imageAsByteArray.Length);
					worker.ReportProgress(ProgressPercent);
				}
				// Leaving the loop early here can only come from cancellation, since an exception
				// skips this check.
				if (startPos < imageAsByteArray.Length)
				{
					LastErrorMessage = "Cancelled by User";
				}
				return;
			}
			catch (Exception ex)
			{
				LastErrorMessage = ex.Message;
			}
			finally
			{
				if (reqStream != null)
				{
					try
					{
						reqStream.Flush();
						reqStream.Close();
					}
					catch (Exception ex)
					{
						// Keeps the first error, so a failure on close does not overwrite an
						// earlier write or cancel message.
						if (this.LastErrorMessage == "")
						{
							LastErrorMessage = ex.Message;
						}
					}
					reqStream.Dispose();
				}
			}
		}


		/// <summary>
		/// Progress is forced to 100 and raised before completion, even after an error or a cancel.
		/// </summary>
		void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			lock (lockObject)
			{
				IsBusy = false;
				ProgressPercent = 100;
				OnImageSaveProgress(new EventArgs());
				OnImageSaveComplete(new EventArgs());
			}
		}

		#endregion

		#region Public Functions

		public void SaveImage(Image ImageToSave, string fileName)
		{
			lock (lockObject)
			{

				// One save at a time; the worker and the byte buffer are shared by the whole
				// instance.
				if (IsBusy) throw new InvalidOperationException("An image cannot being saved; the image saving tool is already busy.");

				// The format follows the extension only, case-insensitively; .jpg and .jpeg both
				// give JPEG.
				string localExtension = (new FileInfo(fileName)).Extension.ToLower();
				if (localExtension != ".bmp" && localExtension != ".jpg" && localExtension != ".jpeg" &&
					localExtension != ".gif" && localExtension != ".png")
				{
					throw new ArgumentException("Cannot save images using an extension of " + localExtension);
				}
				
				FileInfo outputFile = new FileInfo(fileName);
				System.Drawing.Imaging.ImageFormat format;
				if (localExtension == ".bmp") format = System.Drawing.Imaging.ImageFormat.Bmp;
				else if (localExtension == ".png") format = System.Drawing.Imaging.ImageFormat.Png;
				else if (localExtension == ".gif") format = System.Drawing.Imaging.ImageFormat.Gif;
				else format = System.Drawing.Imaging.ImageFormat.Jpeg;


				// The image is encoded here on the calling thread, so the caller may change or
				// dispose it once SaveImage returns.
				MemoryStream imageMemorized = new MemoryStream();
				ImageToSave.Save(imageMemorized, format);
				imageAsByteArray = imageMemorized.ToArray();
				imageMemorized.Close();
				imageMemorized.Dispose();

				this.fileName = fileName;
				// IsBusy is set inside the lock before the worker starts, so a second call sees it
				// at once.
				IsBusy = true;
				LastErrorMessage = "";
				LastSaveStarted = DateTime.Now;
				worker.RunWorkerAsync();
			}
		}

		public void CancelSave()
		{
			lock (lockObject)
			{
				if (!IsBusy) return;
				worker.CancelAsync();
			}
		}

		#endregion

		#region Quick and dirty way to see if image saving worked

		/// <summary>
		/// Size of the encoded bytes from the latest save, not of the written file; 0 before the
		/// first save.
		/// </summary>
		public long CurrentFileSize
		{
			get
			{
				if (imageAsByteArray != null)
				{
					return imageAsByteArray.Length;
				}
				return 0;
			}
		}

		#endregion

	}
}
