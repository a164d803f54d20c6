/*
 * Compares two objects for equality by reflection. It walks their public instance properties, or
 * their public fields when the type has no public properties. Nested class members are compared by
 * calling the same method recursively. List<> and Dictionary<,> properties are compared item by
 * item, arrays element by element, and strings without regard to case. Other values use
 * object.Equals, and any exception is logged and counts as not equal.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Pelralix.TradeTiger.Global
{
    public class Comparison
    {
        /// <summary>
        /// Checks if both the objects are equal
        /// </summary>
        public static bool IsEqualObject<T1, T2>(T1 obj1, T2 obj2)
        {
            try
            {
                // GetType is called on both arguments, so a null argument throws and the catch
                // returns false. Objects of different runtime types are never equal, even if their
                // members match.
                if (obj1.GetType() != obj2.GetType())
                {
                    return false;
                }

                PropertyInfo[] props1 = obj1.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);
                PropertyInfo[] props2 = obj2.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);

                // Fields are used only when the type has no public instance properties. GetFields
                // without flags returns its public fields.
                if (props1.Length == 0)
                {
                    FieldInfo[] fields1 = obj1.GetType().GetFields();
                    FieldInfo[] fields2 = obj2.GetType().GetFields();

                    // A type with neither public properties nor public fields counts as equal.
                    if (fields1.Length == 0)
                    {
                        return true;
                    }

                    if (fields1.Length == 0 || fields2.Length == 0 || fields1.Length != fields2.Length)
                    {
                        return false;
                    }

                    // Fields are paired by index. Both objects share one runtime type, so index i
                    // names the same field in each.
                    for (int propCount = 0; propCount < fields1.Length; propCount++)
                    {
                        object val1 = fields1[propCount].GetValue(obj1);
                        object val2 = fields2[propCount].GetValue(obj2);

                        if (fields1[propCount].FieldType.IsClass)
                        {
                            // A class field of a type from this object's own assembly (not an
                            // array) is compared recursively; strings and other types go on below.
                            if (fields1[propCount].FieldType.Assembly.FullName == obj1.GetType().Assembly.FullName && !fields1[propCount].FieldType.IsArray)
                            {
                                if (!IsEqualObject(fields1[propCount].GetValue(obj1), fields2[propCount].GetValue(obj2)))
                                {
                                    return false;
                                }
                                continue;
                            }
                        }

                        //For string Comparision ,  Ignorning case
                        if (fields1[propCount].FieldType.Equals(typeof(string)))
                        {
                            // Convert.ToString turns null into an empty string, so a null string
                            // equals "". Also, "ABC" equals "abc".
                            if (String.Compare(Convert.ToString(val1), Convert.ToString(val2), StringComparison.OrdinalIgnoreCase) != 0)
                            {
                                return false;
                            }
                            continue;
                        }

                        // The static object.Equals handles nulls and boxed values, so two boxed
                        // ints of 5 are equal.
                        if (!Equals(val1, val2))
                        {
                            return false;
                        }
                    }
                }
                else
                {

                    if (props1.Length == 0 || props2.Length == 0 || props1.Length != props2.Length)
                    {
                        return false;
                    }
                    // Properties are paired by index. With one runtime type, index i names the
                    // same property on both objects.
                    for (int propCount = 0; propCount < props1.Length; propCount++)
                    {
                        object val1 = props1[propCount].GetValue(obj1, null);
                        object val2 = props2[propCount].GetValue(obj2, null);

                        // When both values are null, the property is skipped as equal. When only
                        // one is null, the objects differ.
                        if (val1 != null || val2 != null)
                        {
                            if (val1 == null && val2 != null || val1 != null && val2 == null)
                            {
                                return false;
                            }

                            // The declared property type, not the runtime type of the value,
                            // chooses the branch below.
                            Type myType = props1[propCount].PropertyType;
                            //If myType is a List of objects
                            if (myType.IsGenericType)
                            {
                                // Only properties declared exactly as List<T> take this path.
                                // Other generic types fall through to the checks below.
                                if (myType.GetGenericTypeDefinition() == typeof(List<>))
                                {
                                    IList lst1 = (IList)props1[propCount].GetValue(obj1, null);
                                    IList lst2 = (IList)props2[propCount].GetValue(obj2, null);
                                    // Counts must match, and then items are compared by index.
                                    int count = lst1.Count;
                                    if (count != lst2.Count)
                                    {
                                        return false;
                                    }
                                    for (int i = 0; i < lst1.Count; i++)
                                    {
                                        // Each pair of list items is compared by a recursive call,
                                        // so items must also match in runtime type, pair by pair.
                                        if (!IsEqualObject(lst1[i], lst2[i]))
                                        {
                                            return false;
                                        }
                                    }
                                    continue;
                                }
                            }

                            if (myType.IsGenericType)
                            {
                                if (myType.GetGenericTypeDefinition() == typeof(Dictionary<,>))
                                {
                                    IDictionary lst1 = (IDictionary)props1[propCount].GetValue(obj1, null);
                                    IDictionary lst2 = (IDictionary)props2[propCount].GetValue(obj2, null);
                                    // Counts must match first. For example, dictionaries with 3
                                    // and 4 entries differ at once.
                                    int count = lst1.Keys.Count;
                                    if (count != lst2.Count)
                                    {
                                        return false;
                                    }
                                    foreach (DictionaryEntry entry in lst1)
                                    {
                                        // Every key of the first must exist in the second. Pairs
                                        // where either value is null are skipped.
                                        if (!lst2.Contains(entry.Key))
                                        {
                                            return false;
                                        }
                                        object key1 = entry.Value;
                                        object key2 = lst2[entry.Key];

                                        if (key1 != null && key2 != null)
                                        {
                                            // Values present in both dictionaries are compared
                                            // recursively.
                                            if (!IsEqualObject(key1, key2))
                                            {
                                                return false;
                                            }
                                        }
                                    }
                                    continue;
                                }
                            }

                            if (myType.IsArray)
                            {
                                Array arr1 = props1[propCount].GetValue(obj1, null) as Array;
                                Array arr2 = props2[propCount].GetValue(obj2, null) as Array;
                                // Cast<object> boxes each element, so value-type and
                                // reference-type arrays share one loop.
                                object[] lst1 = arr1 == null ? null : arr1.Cast<object>().ToArray();
                                object[] lst2 = arr2 == null ? null : arr2.Cast<object>().ToArray();

                                // Arrays of any element type are copied to object[]. Lengths must
                                // match, and value-type elements compare with Equals.
                                if (lst1 != null && lst2 != null)
                                {
                                    if (lst1.Length != lst2.Length)
                                    {
                                        return false;
                                    }
                                    for (int i = 0; i < lst1.Length; i++)
                                    {
                                        // Two int arrays {1,2} and {1,3} differ at index 1 through
                                        // Equals, while reference elements are compared
                                        // recursively.
                                        if (lst1[i] is ValueType ? !lst1[i].Equals(lst2[i]) : !IsEqualObject(lst1[i], lst2[i]))
                                        {
                                            return false;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // A class-typed property other than string is compared
                                // recursively. When it is equal, the loop moves on to the next
                                // property.
                                if (myType.IsClass)
                                {
                                    if (!myType.Equals(typeof(string)))
                                    {
                                        if (!IsEqualObject(props1[propCount].GetValue(obj1, null), props2[propCount].GetValue(obj2, null)))
                                        {
                                            return false;
                                        }
                                        else
                                        {
                                            continue;
                                        }
                                    }
                                }
                                //For string Comparision ,  Ignorning case
                                if (myType.Equals(typeof(string)))
                                {
                                    // The same case-insensitive rule as for fields applies, so
                                    // "Nse" and "NSE" match.
                                    if (String.Compare(Convert.ToString(props1[propCount].GetValue(obj1, null)), Convert.ToString(props2[propCount].GetValue(obj2, null)), StringComparison.OrdinalIgnoreCase) != 0)
                                    {
                                        return false;
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                }
                                // Value types such as decimals, enums and DateTime fall through to
                                // object.Equals on the boxed values. For example, 1.0m equals
                                // 1.00m.
                                if (!Equals(props1[propCount].GetValue(obj1, null), props2[propCount].GetValue(obj2, null)))
                                {
                                    return false;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception in the walk, such as one from a null argument, is logged, and the
                // objects count as unequal.
                GALog.LogE(GeneralEvents.Reference, "Error in Compariing Two Object", e);
                return false;
            }

            // Reached only when every member compared equal or was skipped.
            return true;
        }
    }
}
