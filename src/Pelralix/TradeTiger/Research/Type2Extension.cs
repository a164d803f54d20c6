/*
 * XAML markup extension that resolves a type name as x:Type does, and also accepts a nested type
 * written as Outer+Inner, resolving Outer through the XAML resolver so namespace prefixes work.
 */
using System;
using System.Windows;
using System.Windows.Markup;

namespace Pelralix.TradeTiger.Research
{
    public class Type2Extension : TypeExtension
    {
        public Type2Extension()
        { }
        public Type2Extension(string typeName)
        {
            TypeName = typeName;
        }
        #region IServiceProvider
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            var resolver = (IXamlTypeResolver)serviceProvider.GetService(typeof
                                           (IXamlTypeResolver));
            var i = TypeName.IndexOf('+');
            if (i < 0)
                return resolver.Resolve(TypeName);
            var declTypeName = TypeName.Substring(0, i);
            var enteredText = TypeName.Substring(i + 1);
            var declaredType = resolver.Resolve(declTypeName);
            // For "local:Outer+Inner", local:Outer resolves to a type such as My.App.Outer, and
            // "My.App.Outer+Inner" is then looked up in its assembly; Assembly.GetType returns
            // null when no such type exists.
            var nestedType = declaredType.Assembly.GetType
                          (declaredType.FullName + "+" + enteredText);
            return nestedType;
        }
        #endregion
    }
}
