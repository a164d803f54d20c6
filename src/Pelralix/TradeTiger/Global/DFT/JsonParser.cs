/*
 * Provides a small reflection-based JSON writer and reader for field-based classes, plus three
 * attributes. ConvertToString walks an object's public fields, recursing into arrays and non-null
 * class fields and writing every scalar as a quoted string. ConverToObject creates T through its
 * parameterless constructor and fills it with Json_ConvertToObject, a single-pass scanner that
 * pairs name and value tokens and recurses at each opening brace. Errors are logged and yield an
 * empty string or a default or partly filled object, never an exception.
 */
using Newtonsoft.Json;
using Pelralix.TradeTiger.Global.DFT;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Pelralix.TradeTiger.Global.DFT
{
    [AttributeUsage(AttributeTargets.All)]
    public class EXDescriptionAttribute : System.ComponentModel.DescriptionAttribute
    {
        private List<string> lst = new List<string>();
        public EXDescriptionAttribute(params string[] description)
        {
            lst.Clear();

            for (int i = 0; i < description.Length; i++)
            {
                lst.Add(description[i]);
            }
        }
        /// <summary>
        /// Returns a new array on each read, so callers cannot change the stored list.
        /// </summary>
        public string[] Descriptions
        {
            get
            {
                return lst.ToArray();
            }
        }

    }
    public class SkipPropertyAttribute : Attribute
    {
        public SkipPropertyAttribute()
        {

        }
    }

    [AttributeUsage(AttributeTargets.Property,  Inherited = false, AllowMultiple = false)]
    public class OrderAttribute : Attribute
    {
        private readonly int order_;

        /// <summary>
        /// With no argument, the compiler fills in the source line where the attribute is written,
        /// so properties marked with it sort in declaration order without explicit numbers.
        /// </summary>
        public OrderAttribute([System.Runtime.CompilerServices.CallerLineNumber] int order = 0) { order_ = order; }
        public int Order { get { return order_; } }
    }

    public class JsonParser
    {
        public JsonParser()
        {

        }
        /// <summary>
        /// A null object and a logged exception both yield an empty string, so the result alone
        /// cannot tell them apart.
        /// </summary>
        public static string ConvertToString( object obj)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                ConvertToString(sb, obj);
                return sb.ToString();
            }
            catch(Exception ex)
            {
                GlobalLogger.LogWrite(GeneralEvents.Reference, null,
                    "Conversion to string failed. Due to" + ex.ToString());
                return string.Empty;
            }
        }

        private static void ConvertToString(StringBuilder json, object obj)
        {
            if (obj == null)
                return;

            if (obj.GetType().IsArray)
            {

                json.Append("[");
                Array list = (Array)obj;
                for (int i = 0; i < list.Length; i++)
                {
                    // Nulls, strings and value types are written as escaped JSON strings via
                    // Convert.ToString: an int 5 becomes "5" and a null element becomes an empty
                    // string, while class elements recurse.
                    if (list.GetValue(i) == null || list.GetValue(i).GetType() == typeof(string) ||
                        !list.GetValue(i).GetType().IsClass)
                    {
                        json.Append(JsonConvert.ToString(Convert.ToString(list.GetValue(i))));
                    }
                    else
                    {
                        ConvertToString(json, list.GetValue(i));
                    }
                    json.Append(",");
                }
                // Removes the trailing comma left by the loop; it is skipped when there were no
                // items, so the opening bracket stays.
                if (list.Length > 0)
                {
                    json.Remove(json.Length - 1, 1);
                }

                json.Append("]");

                return;
            }

            // Only public fields are written, and properties are ignored. For A = 5, B = "x" and a
            // null class field C, the output is {"A":"5","B":"x","C":""}.
            FieldInfo[] Members = obj.GetType().GetFields();

            json.Append("{");

            foreach (FieldInfo fld in Members)
            {
                json.Append("\"" + fld.Name + "\":");


                if (fld.FieldType != typeof(string) && fld.FieldType.IsClass && fld.GetValue(obj) != null)
                {
                    ConvertToString(json, fld.GetValue(obj));
                }
                else
                {
                    json.Append(JsonConvert.ToString(Convert.ToString(fld.GetValue(obj))));
                }

                json.Append(",");
            }

            if (Members.Length > 0)
            {
                json.Remove(json.Length - 1, 1);
            }
            json.Append("}");

        }

        public static T ConverToObject<T>(string json)
        {
            T obj = default(T);
            try
            {
                // T needs a public parameterless constructor; without one, the call throws, the
                // error is logged and default(T) is returned. If parsing fails later, the partly
                // filled obj is returned.
                obj = (T)typeof(T).GetConstructor(Type.EmptyTypes).Invoke(null);
                Json_ConvertToObject(obj, json, 0);
            }
            catch (Exception ex)
            {
                GlobalLogger.LogWrite(GeneralEvents.Reference, null, "Conversion from string to class failed. Due to" + ex.ToString());
            }
            return obj;
        }

        /// <summary>
        /// Returns the index of the closing brace that ended this object, so the caller resumes
        /// after it. The first complete token is a field name and the next is its value. Tracing
        /// {"a":"1"}: the outer brace recurses at index 1, the quotes at 1 and 3 give the name a,
        /// the colon at 4 starts a value and skips the quote at 5, the quote at 7 ends the value 1,
        /// and the brace at 8 returns 8.
        /// </summary>
        private static int Json_ConvertToObject(object obj, string json, int start)
        {
            int instart = -1, inend = -1;
            string fieldName = null;
            int i = start;

            if (json == null)
                return i;

            while (i < json.Length)
            {
                // Values are expected not to contain quote, colon, comma or brace characters,
                // since each of these ends a token.
                if (json[i] == '"' || json[i] == ':' || json[i] == ',' || json[i] == '}')
                {
                    if (instart == -1)
                    {
                        if (json[i] == '}')
                        {
                            return i;
                        }
                        if (json[i] == '"')
                        {
                            instart = i;
                        }
                        else
                        {
                            instart = i + 1;
                        }


                        // Steps over an opening quote right after a colon or comma, so that quote
                        // is not taken as the end of the token; unquoted values such as 5 end at
                        // the next comma or brace instead.
                        if(json.Length > i+1  &&  json[i + 1] == '"')
                        {
                            i++;
                        }
                    }
                    else
                    {
                        inend = i;

                        //store the interested value to string
                        if (fieldName == null)
                        {
                            fieldName = json.Substring(instart, inend - instart).Trim(new char[] { '"' });
                            instart = inend = -1;
                        }
                        else
                        {
                            string strValue = json.Substring(instart, inend - instart).Trim(new char[] { '"' });
                            instart = inend = -1;

                            //skip updating the object with empty string values
                            if (strValue != string.Empty)
                            {
                                if (obj.GetType().GetField(fieldName) != null)
                                {
                                    obj.GetType().GetField(fieldName).SetValue(obj, Convert.ChangeType(strValue, obj.GetType().GetField(fieldName).FieldType));
                                }
                                else
                                {
                                    obj.GetType().GetProperty(fieldName).SetValue(obj, Convert.ChangeType(strValue, obj.GetType().GetProperty(fieldName).PropertyType), null);
                                }
                            }
                            fieldName = null;
                        }
                        if (json[i] == '}')
                        {
                            return i;
                        }
                    }
                }
                else if (json[i] == '{')
                {
                    object objValue = null;
                    // A nested object needs a field, not a property, named by the preceding token,
                    // and that field's type needs a public parameterless constructor. A brace with
                    // no pending name, such as the outermost one, fills the current object.
                    if (fieldName != null)
                    {
                        objValue = obj.GetType().GetField(fieldName).FieldType.GetConstructor(Type.EmptyTypes).Invoke(null);
                    }
                    else
                    {
                        objValue = obj;
                    }

                    i = Json_ConvertToObject(objValue, json, i + 1);
                    if (fieldName != null)
                    {
                        obj.GetType().GetField(fieldName).SetValue(obj, objValue);
                    }
                    fieldName = null;
                    instart = inend = -1;
                }
                ++i;
            }

            return i;
        }

    }
}
