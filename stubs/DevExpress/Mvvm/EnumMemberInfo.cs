// Part of a plain stand-in for DevExpress WPF 18.1: the item that describes one member of an enumeration.
namespace DevExpress.Mvvm
{
    public class EnumMemberInfo
    {
        public EnumMemberInfo(string description) { Description = description; }
        public string Description { get; }
    }
}
