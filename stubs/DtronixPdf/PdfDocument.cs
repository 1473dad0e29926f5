// Stand-in for DtronixPdf (not served by NuGet here): open a PDF, read page sizes and render a page to a BGRA
// bitmap in unmanaged memory. Rendering is done by PDFium through the Docnet.Core package.
using System.Runtime.InteropServices;
using Docnet.Core;
using Docnet.Core.Models;
using Docnet.Core.Readers;

namespace DtronixPdf
{
    public sealed class PdfDocument : IDisposable
    {
        private PdfDocument(string path, string password, int pages)
        {
            Path = path;
            Password = password;
            Pages = pages;
        }

        internal string Path { get; }

        internal string Password { get; }

        /// <summary> Number of pages. </summary>
        public int Pages { get; }

        public static PdfDocument Load(string path, string password = null)
        {
            using var reader = OpenReader(path, password, 1.0);
            return new PdfDocument(path, password, reader.GetPageCount());
        }

        public PdfPage GetPage(int pageIndex)
        {
            if (pageIndex < 0 || pageIndex >= Pages)
            {
                throw new ArgumentOutOfRangeException(nameof(pageIndex));
            }

            // At scale 1 PDFium gives the page size in PDF points (1/72 inch).
            using var reader = OpenReader(Path, Password, 1.0);
            using var page = reader.GetPageReader(pageIndex);
            return new PdfPage(this, pageIndex, page.GetPageWidth(), page.GetPageHeight());
        }

        internal static IDocReader OpenReader(string path, string password, double scale) =>
            password == null
                ? DocLib.Instance.GetDocReader(path, new PageDimensions(scale))
                : DocLib.Instance.GetDocReader(path, password, new PageDimensions(scale));

        public void Dispose()
        {
        }
    }

    public sealed class PdfPage : IDisposable
    {
        private readonly PdfDocument document;
        private readonly int pageIndex;

        internal PdfPage(PdfDocument document, int pageIndex, float width, float height)
        {
            this.document = document;
            this.pageIndex = pageIndex;
            Width = width;
            Height = height;
        }

        public float Width { get; }

        public float Height { get; }

        /// <summary> Renders the page at the given scale (1 = 72 dpi) into a BGRA bitmap. </summary>
        public PdfBitmap Render(float scale)
        {
            using var reader = PdfDocument.OpenReader(document.Path, document.Password, scale);
            using var page = reader.GetPageReader(pageIndex);
            return new PdfBitmap(page.GetImage(), page.GetPageWidth(), page.GetPageHeight());
        }

        public void Dispose()
        {
        }
    }

    public sealed class PdfBitmap : IDisposable
    {
        internal PdfBitmap(byte[] bgra, int width, int height)
        {
            Width = width;
            Height = height;
            Pointer = Marshal.AllocHGlobal(bgra.Length);
            Marshal.Copy(bgra, 0, Pointer, bgra.Length);
        }

        public int Width { get; }

        public int Height { get; }

        /// <summary> First byte of the pixels: Width * Height BGRA values, rows without padding. </summary>
        public IntPtr Pointer { get; private set; }

        public void Dispose()
        {
            if (Pointer != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(Pointer);
                Pointer = IntPtr.Zero;
            }
        }
    }
}
