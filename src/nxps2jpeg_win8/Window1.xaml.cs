/*
 * Converts an XPS document into one JPEG per page, using the source path and output folder that
 * App's startup handler stored in static fields. The conversion runs synchronously on the UI
 * thread the first time the window's content renders. It renders each page to a scaled bitmap,
 * encodes it and writes a numbered file, while a progress bar follows the page index.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Xps.Packaging;

namespace nxpstest1
{
    /// <summary>
    /// Window1.xaml の相互作用ロジック
    /// </summary>
    public partial class Window1 : Window
    {
        public Window1()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Cleared on the first ContentRendered so the conversion runs only once.
        /// </summary>
        private bool isFirstTimeRender_ = true;

        private delegate void UpdateProgressBarDelegate(DependencyProperty dp, Object value);

        private void Window_Initialized(object sender, EventArgs e)
        {
        }

        private void Window_Activated(object sender, EventArgs e)
        {
        }

        private void Window_ContentRendered(object sender, EventArgs e)
        {
            if (!isFirstTimeRender_)
            {
                return;
            }
            isFirstTimeRender_ = false;

            try
            {
                UpdateProgressBarDelegate updProgress
                   = new UpdateProgressBarDelegate(progressBar1.SetValue);

                XpsDocument xpsd = new XpsDocument(App.srcFile, System.IO.FileAccess.Read);
                FixedDocumentSequence fds = xpsd.GetFixedDocumentSequence();
                DocumentPaginator paginator = fds.DocumentPaginator;
                this.progressBar1.Maximum = paginator.PageCount - 1;
                this.progressBar1.Minimum = 0;
                for (int pageIndex = 0; pageIndex < paginator.PageCount; pageIndex++)
                {
                    this.progressBar1.Value = pageIndex;
                    // A synchronous Invoke at Background priority lets higher-priority dispatcher
                    // work, such as rendering, run first, so the bar can repaint between pages.
                    this.Dispatcher.Invoke(
                       updProgress,
                       System.Windows.Threading.DispatcherPriority.Background,
                       ProgressBar.ValueProperty, (double)pageIndex);

                    DocumentPage page = paginator.GetPage(pageIndex);

                    // Lowers the scale until width times height times expand squared is at most
                    // 2^24, stopping at 1. An 816×1056 page gives 861,696×9 = 7,755,264, which
                    // fits, so expand stays 3.
                    int expand = 3;
                    while ((1 << 24) < page.Size.Height * expand * page.Size.Width * expand)
                    {
                        --expand;
                        if (1 == expand)
                        {
                            break;
                        }
                    }

                    // Scaling the DPI with the pixel size makes the page fill the larger bitmap,
                    // so that example becomes 2448×3168 pixels at 288 DPI.
                    RenderTargetBitmap xpsRtb = new RenderTargetBitmap(
                        (int)(page.Size.Width) * expand, (int)(page.Size.Height) * expand,
                         96 * expand, 96 * expand,
                        System.Windows.Media.PixelFormats.Pbgra32);
                    xpsRtb.Render(page.Visual);

                    JpegBitmapEncoder enc = new JpegBitmapEncoder();
                    enc.Frames.Add(BitmapFrame.Create(xpsRtb));
                    enc.QualityLevel = 90;

                    // Pads the one-based page number to four digits: page 12 gives "00012", which
                    // is trimmed to "0012".
                    string strJpgFileName = "000" + (pageIndex + 1);
                    strJpgFileName = strJpgFileName.Substring(strJpgFileName.Length - 4);
                    using (var fs = System.IO.File.Open(App.destDir + "\\" + strJpgFileName + ".jpg", System.IO.FileMode.Create))
                    {
                        enc.Save(fs);
                    }
                }
            }
            catch (Exception exc)
            {
                // A failure while opening, rendering or writing lands here and requests exit code
                // 2.
                MessageBox.Show("convert xps error : " + exc.Message);
                Application.Current.Shutdown(2);
            }

            Application.Current.Shutdown(0);
            return;
        }

    }
}
