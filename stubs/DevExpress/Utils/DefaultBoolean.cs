// Part of a plain stand-in for DevExpress WPF 18.1: the three-state boolean of DevExpress.Utils.
namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }
}
