/*
 * Holds a template made of a file name, window name, source name, unique id and a DOCFData
 * payload, and stores it as a binary file through BinaryFormatter. SerializeDOCFTemplate writes
 * the whole object and appends the .dat extension constant when the name lacks it.
 * DeSerializeDOCFTemplate reads a file back through a nested binder that limits which assemblies
 * and types may be created. Neither method throws to its caller for the errors it handles; they
 * log instead. A load that fails deletes the file and returns an empty template, so a missing file
 * and a rejected file both yield the same empty result.
 */
using System;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using System.Reflection;
using System.Windows;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Pelralix.TradeTiger.AdvancedMarketSummary
{
    /// <summary>
    /// BinaryFormatter writes every field, including the DOCFData object, so that type must be
    /// serializable too and on load must come from an assembly the binder accepts.
    /// </summary>
    [Serializable]
    public class DOCFTemplate
    {
        /// <summary>
        /// Renaming, removing or adding a field changes the stored form, so older files can then
        /// fail to load and be deleted.
        /// </summary>
        public string SourceName = string.Empty;
        /// <summary>
        /// dd is stored as given and replaces the DOCFData made by the field initializer.
        /// </summary>
        public DOCFTemplate(string FileName, string WindowName, string SourceName, string UniqueId, DOCFData dd)
        {
            this.FileName = FileName;
            this.WindowName = WindowName;
            this.SourceName = SourceName;
            this.UniqueId = UniqueId;
            this.DOCFDataObj = dd;
         }

        /// <summary>
        /// Deserialization does not run this constructor, so loaded instances get field values only
        /// from the stream.
        /// </summary>
        public DOCFTemplate()
        {
        }

        private string windowName = string.Empty;
        public string WindowName
        {
            get
            {
                return windowName;
            }
            set
            {
                windowName = value;
            }
        }

        private string uniqueId = string.Empty;
        public string UniqueId
        {
            get
            {
                return uniqueId;
            }
            set
            {
                uniqueId = value;
            }
        }

        public string FileName = string.Empty;

        /// <summary>
        /// The initializer keeps DOCFDataObj non-null for new templates, though the constructor and
        /// setter accept null.
        /// </summary>
        private DOCFData docfDataObj = new DOCFData();
        public DOCFData DOCFDataObj
        {
            get { return docfDataObj; }
            set { docfDataObj = value; }
        }
        /// <summary>
        /// A null fileName makes Contains throw ArgumentNullException, which is logged, and nothing
        /// is written.
        /// </summary>
        public void SerializeDOCFTemplate(string fileName)
        {
            try
            {
                string filePath = string.Empty;
                
                // Contains finds the extension text anywhere in the name, so a name holding it in
                // the middle is used unchanged.
                if (!fileName.Contains(Common.Constants.FILE_EXTENSION_DAT))
                {
                    filePath = fileName + Common.Constants.FILE_EXTENSION_DAT;
                }
                else
                {
                    filePath = fileName;
                }
                // FileMode.Create empties an existing file before serialization starts, so a
                // failed write leaves it cut short.
                Stream stream = File.Open(filePath, FileMode.Create, FileAccess.Write);
                try
                {
                    BinaryFormatter binFormatter = new BinaryFormatter();
                    binFormatter.Serialize(stream, this);
                }
                finally
                {
                    if (stream != null)
                    {
                        stream.Close();
                    }

                }
            }
            catch (ArgumentNullException e1)
            {
                // All four handlers log only the stack trace, so the caller cannot tell whether
                // the save succeeded.
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.LogException(this, e1.StackTrace);
            }
            catch (System.Runtime.Serialization.SerializationException e2)
            {
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.LogException(this, e2.StackTrace);
            }
            catch (System.Security.SecurityException e3)
            {
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.LogException(this, e3.StackTrace);
            }
            catch (Exception e4)
            {
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.LogException(this, e4.StackTrace);
            }
        }

        /// <summary>
        /// Returns a new object and leaves this one untouched, so callers must use the return
        /// value; a missing file gives an empty template and the disk is not touched.
        /// </summary>
        public DOCFTemplate DeSerializeDOCFTemplate(string filePath)
        {
            DOCFTemplate docf = new DOCFTemplate();
            try
            {
                if (File.Exists(filePath))
                {
                    Stream stream = File.Open(filePath, FileMode.Open, FileAccess.Read);
                    try
                    {
                        BinaryFormatter binFormatter = new BinaryFormatter();
                        // The binder is set before Deserialize so that every type named in the
                        // stream, nested ones included, passes through BindToType.
                        binFormatter.Binder = new DOCFTemplateBinder();
                        // If the root object is not a DOCFTemplate, the cast throws
                        // InvalidCastException, which the general handler below catches, and the
                        // file is deleted.
                        docf = (DOCFTemplate)binFormatter.Deserialize(stream);
                    }
                    catch (TargetInvocationException TIE)
                    {
                        // Each handler disposes the stream before deleting the file because
                        // File.Open without a share mode holds the file exclusively, and Delete
                        // would fail while it is open.
                        Pelralix.TradeTiger.Global.GeneralEvents.Reference.LogException(this, TIE.TargetSite + Common.Constants.SYMBOL_STRING_SPACE + TIE.StackTrace);
                        stream.Dispose();
                        File.Delete(filePath);
                    }
                    catch (ApplicationException AE)
                    {
                        Pelralix.TradeTiger.Global.GeneralEvents.Reference.LogException(this, AE.TargetSite + Common.Constants.SYMBOL_STRING_SPACE + AE.StackTrace);
                        stream.Dispose();
                        File.Delete(filePath);
                    }
                    catch (ArgumentNullException ANE)
                    {
                        Pelralix.TradeTiger.Global.GeneralEvents.Reference.LogException(this, ANE.TargetSite + Common.Constants.SYMBOL_STRING_SPACE + ANE.StackTrace);
                        stream.Dispose();
                        File.Delete(filePath);
                    }
                    catch (System.Runtime.Serialization.SerializationException SE)
                    {
                        // A type refused by the binder arrives here as a SerializationException,
                        // so that file is deleted as well.
                        Pelralix.TradeTiger.Global.GeneralEvents.Reference.LogException(this, SE.StackTrace);
                        stream.Dispose();
                        File.Delete(filePath);
                    }
                    catch (System.Security.SecurityException SE)
                    {
                        Pelralix.TradeTiger.Global.GeneralEvents.Reference.LogException(this, SE.TargetSite + Common.Constants.SYMBOL_STRING_SPACE + SE.StackTrace);
                        stream.Dispose();
                        File.Delete(filePath);
                    }
                    catch (InvalidOperationException ioe)
                    {
                        Pelralix.TradeTiger.Global.GeneralEvents.Reference.LogException(this, ioe.TargetSite + Common.Constants.SYMBOL_STRING_SPACE + ioe.StackTrace);
                        stream.Dispose();
                        File.Delete(filePath);
                    }
                    catch (Exception s)
                    {
                        Pelralix.TradeTiger.Global.GeneralEvents.Reference.LogException(this, s.TargetSite + Common.Constants.SYMBOL_STRING_SPACE + s.StackTrace);
                        stream.Dispose();
                        File.Delete(filePath);
                    }
                    finally
                    {
                        if (stream != null)
                        {
                            stream.Close();
                        }
                    }

                }
            }
            catch (Exception e)
            {
                // Catches what the inner handlers let through, such as File.Open failing on a
                // locked or denied file or an inner File.Delete throwing; if this Delete throws
                // too, the exception reaches the caller.
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.LogException(this, e.TargetSite + Common.Constants.SYMBOL_STRING_SPACE + e.StackTrace);
                File.Delete(filePath);
            }
            // docf is still the empty template after any failure.
            return docf;
        }

        /// <summary>
        /// Resolves a type only from the framework assemblies named here, from this program's own
        /// assembly or from assemblies whose name starts with "Pelralix.", and refuses every
        /// delegate type.
        /// </summary>
        private sealed class DOCFTemplateBinder : System.Runtime.Serialization.SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // AssemblyName reduces a full display name to its simple name, so version, culture
                // and key token play no part in the check.
                string name = new AssemblyName(assemblyName).Name;
                // StartsWith is ordinal and so case-sensitive: "pelralix.X" is refused, and this
                // program's own assembly is matched by its simple name.
                bool allowed = name == "mscorlib" || name == "System" || name == "System.Core" || name == "WindowsBase" || name == "PresentationCore" || name.StartsWith("Pelralix.", StringComparison.Ordinal) || name == typeof(DOCFTemplate).Assembly.GetName().Name;
                // Type.GetType returns null for a type it cannot find, which is then refused the
                // same way as a disallowed assembly.
                Type type = allowed ? Type.GetType(typeName + ", " + assemblyName) : null;
                // IsAssignableFrom on Delegate matches every delegate type, since all of them
                // derive from it.
                if (type == null || typeof(Delegate).IsAssignableFrom(type))
                {
                    // DeSerializeDOCFTemplate's SerializationException handler catches this, logs
                    // it and deletes the file.
                    throw new System.Runtime.Serialization.SerializationException("Type not allowed: " + typeName);
                }
                return type;
            }
        }

    }
}
