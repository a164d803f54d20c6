// Part of a plain stand-in for DevExpress WPF 18.1: the printing link of a printable control; the stand-in renders no document, so its exports write nothing.
namespace DevExpress.Xpf.Printing
{
    public interface IPrintableControl { }

    public class PrintableControlLink
    {
        public PrintableControlLink(IPrintableControl printableControl) { }

        public void ExportToXls(string filePath) { }
        public void ExportToXlsx(string filePath) { }
        public void ExportToPdf(string filePath) { }
        public void ExportToCsv(string filePath) { }
        public void SaveDocument(string filePath) { }
        public void CreateReportFooterArea(string filePath) { }
    }
}
