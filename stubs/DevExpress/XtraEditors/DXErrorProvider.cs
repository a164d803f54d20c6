// Part of a plain stand-in for the DevExpress 18.1 WinForms editors: the data-error interface that a row object fills in.
namespace DevExpress.XtraEditors.DXErrorProvider
{
    public enum ErrorType { None, Critical }

    public class ErrorInfo
    {
        public string ErrorText { get; set; }
        public ErrorType ErrorType { get; set; }
    }

    public interface IDXDataErrorInfo
    {
        void GetPropertyError(string propertyName, ErrorInfo info);
        void GetError(ErrorInfo info);
    }
}
