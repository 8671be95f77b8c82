// Stands in for Spire.XLS, which the package registry doesn't serve: only the members that the
// program calls, handing the workbook on to ClosedXML and the PDF on to PdfSharpCore.
using System;
using System.Collections.Generic;
using System.Linq;
using ClosedXML.Excel;
using PdfSharpCore.Drawing;
using PdfSharpCore.Drawing.Layout;
using PdfSharpCore.Pdf;

namespace Spire.Xls
{
    public enum ExcelVersion
    {
        Version2016
    }

    public enum FileFormat
    {
        PDF
    }

    public class Workbook
    {
        private const double Margin = 36;
        private const double PointsPerCharacter = 5.7;
        private static readonly TextFormatAlignment TopLeft = new TextFormatAlignment { Horizontal = XParagraphAlignment.Left };
        private XLWorkbook book;

        public IList<Worksheet> Worksheets => book.Worksheets.Select(sheet => new Worksheet(sheet)).ToList();

        public void LoadFromFile(string fileName)
        {
            book = new XLWorkbook(fileName);
        }

        public void SaveToFile(string fileName, ExcelVersion version)
        {
            // The version argument is ignored here and ClosedXML picks the file format itself,
            // whereas Spire.XLS writes the version it is given.
            book.SaveAs(fileName);
        }

        /// <summary>
        /// Writes the text of the first sheet's cells on one page, each in its cell's place, the
        /// whole scaled down where the sheet is larger than the page.
        /// </summary>
        public void SaveToFile(string fileName, FileFormat fileFormat)
        {
            // The fileFormat argument is ignored and a PDF is always written; unlike Spire.XLS,
            // other sheets, borders, fills and font colours are left out, with all text drawn in
            // black.
            IXLWorksheet sheet = book.Worksheet(1);
            double Left(int column) => Enumerable.Range(1, column - 1).Sum(c => sheet.Column(c).Width * PointsPerCharacter);
            double Top(int row) => Enumerable.Range(1, row - 1).Sum(r => sheet.Row(r).Height);
            List<IXLRange> areas = sheet.CellsUsed(cell => cell.GetFormattedString() != "")
                .Select(cell => cell.IsMerged() ? cell.MergedRange() : cell.AsRange()).ToList();

            PdfDocument document = new PdfDocument();
            PdfPage page = document.AddPage();
            using (XGraphics graphics = XGraphics.FromPdfPage(page))
            {
                double width = areas.Select(area => Left(area.RangeAddress.LastAddress.ColumnNumber + 1)).DefaultIfEmpty(1).Max();
                double height = areas.Select(area => Top(area.RangeAddress.LastAddress.RowNumber + 1)).DefaultIfEmpty(1).Max();
                graphics.TranslateTransform(Margin, Margin);
                graphics.ScaleTransform(Math.Min(1, Math.Min((page.Width.Point - 2 * Margin) / width, (page.Height.Point - 2 * Margin) / height)));
                XTextFormatter formatter = new XTextFormatter(graphics);
                foreach (IXLRange area in areas)
                {
                    IXLCell cell = area.FirstCell();
                    XFont font = new XFont(cell.Style.Font.FontName, cell.Style.Font.FontSize, cell.Style.Font.Bold ? XFontStyle.Bold : XFontStyle.Regular);
                    double left = Left(cell.Address.ColumnNumber);
                    double top = Top(cell.Address.RowNumber);
                    XRect bounds = new XRect(left, top, Left(area.RangeAddress.LastAddress.ColumnNumber + 1) - left, Top(area.RangeAddress.LastAddress.RowNumber + 1) - top);
                    formatter.DrawString(cell.GetFormattedString(), font, XBrushes.Black, bounds, TopLeft);
                }
            }
            document.Save(fileName);
        }
    }

    public class Worksheet
    {
        private readonly IXLWorksheet sheet;

        public Worksheet(IXLWorksheet sheet)
        {
            this.sheet = sheet;
        }

        /// <summary>
        /// Only a setter is given here, whereas Spire.XLS also lets the name be read.
        /// </summary>
        public string Name
        {
            set { sheet.Name = value; }
        }

        public CellRange Range => new CellRange(sheet.Cell(1, 1));
    }

    public class CellRange
    {
        private readonly IXLCell cell;

        public CellRange(IXLCell cell)
        {
            this.cell = cell;
        }

        public CellRange this[string address] => new CellRange(cell.Worksheet.Cell(address));

        public string Text
        {
            set { cell.Value = value; }
        }
    }
}
