// Stand-in for Syncfusion.SfPdfViewer.XForms (a paid package, not used here): no renderer; the
// viewer reports what it was given, the document's size and page count, as its text.
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Xamarin.Forms;

namespace Syncfusion.SfPdfViewer.XForms
{
    public class SfPdfViewer : ContentView
    {
        public static readonly BindableProperty InputFileStreamProperty = BindableProperty.Create(
            nameof(InputFileStream), typeof(Stream), typeof(SfPdfViewer), null, propertyChanged: (b, o, n) => ((SfPdfViewer)b).Load((Stream)n));

        /// <summary>
        /// Only stored: no toolbar is shown or hidden, unlike Syncfusion's viewer.
        /// </summary>
        public static readonly BindableProperty IsToolbarVisibleProperty = BindableProperty.Create(
            nameof(IsToolbarVisible), typeof(bool), typeof(SfPdfViewer), true);

        private readonly Label _report = new Label { Text = "No document" };

        public SfPdfViewer()
        {
            Content = _report;
        }

        public event EventHandler<PageChangedEventArgs> PageChanged;

        public Stream InputFileStream
        {
            get => (Stream)GetValue(InputFileStreamProperty);
            set => SetValue(InputFileStreamProperty, value);
        }

        public bool IsToolbarVisible
        {
            get => (bool)GetValue(IsToolbarVisibleProperty);
            set => SetValue(IsToolbarVisibleProperty, value);
        }

        public int PageCount { get; private set; }

        private void Load(Stream stream)
        {
            if (stream == null)
            {
                PageCount = 0;
                _report.Text = "No document";
                return;
            }
            var copy = new MemoryStream();
            stream.Position = 0;
            stream.CopyTo(copy);
            var text = Encoding.ASCII.GetString(copy.ToArray());
            if (!text.StartsWith("%PDF-"))
            {
                PageCount = 0;
                _report.Text = $"Not a PDF document ({copy.Length} bytes)";
                return;
            }
            PageCount = Regex.Matches(text, @"/Type\s*/Page(?!s)").Count;
            _report.Text = $"PDF document: {copy.Length} bytes, {PageCount} page(s)";
            // Raised once per load, at page 1; the stub never pages.
            PageChanged?.Invoke(this, new PageChangedEventArgs(1, PageCount));
        }
    }

    public class PageChangedEventArgs : EventArgs
    {
        public PageChangedEventArgs(int newPageNumber, int pageCount)
        {
            NewPageNumber = newPageNumber;
            PageCount = pageCount;
        }

        public int NewPageNumber { get; }

        public int PageCount { get; }
    }
}
