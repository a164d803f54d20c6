/*
 * Name-to-value store in which each entry records a Type next to its object Value. GetValue and
 * SetValue give loose access by name, while Add, Modify and Delete return a bool saying whether
 * the key was in the required state. AssignParam replaces the whole store with copies of another
 * store's entries.
 */
using System;
using System.Collections.Generic;

namespace Pelralix.TradeTiger.Global
{
   /// <summary>
   /// Keyed store of typed values. Lookups by an unknown name return null; a set on an unknown
   /// name adds the entry.
   /// </summary>
   [Serializable]
    public class Parameters
    {
        private Dictionary<string, Param> param;

        public Parameters()
        {
            param = new Dictionary<string, Param>();
        }

        public int Count
        {

            get { return param.Count; }

        }
        public object GetValue(string name)
        {

            if (param.ContainsKey(name))
                return param[name].Value;
            else return null;

        }
        /// <summary>
        /// An existing entry keeps its recorded Type even when the new value has a different type;
        /// a new entry records the value's runtime type, or object for null.
        /// </summary>
        public void SetValue(string name, object value)
        {
            if (param.ContainsKey(name))
                param[name].Value = value;
            else
                param[name] = new Param(value == null ? typeof(object) : value.GetType(), value);

        }


        /// <summary>
        /// Adds only when the key is absent; otherwise the existing entry is left as it is and
        /// false is returned.
        /// </summary>
        public bool Add(string key, Param value)
        {

            if (!param.ContainsKey(key))
            {

                param[key] = value;

                return true;

            }
            else return false;
        }

        public bool Modify(string key, Param value)
        {

            if (param.ContainsKey(key))
            {
                param[key] = value;

                return true;

            }
            else
                return false;

        }

        public bool Delete(string key)
        {
            if (param.ContainsKey(key))
            {
                bool readOnly = param.Remove(key);

                return true;

            }

            else
                return false;
        }


        /// <summary>
        /// Each entry gets a new Param, so later Modify or SetValue calls on this store leave the
        /// source's Param objects alone. The values themselves are not cloned, so reference-type
        /// values are shared.
        /// </summary>
        public void AssignParam(Parameters parameter)
        {

            param = new Dictionary<string, Param>();

            foreach (KeyValuePair<string, Param> value in parameter.param)
            {

                param.Add(value.Key, new Param(value.Value.Type, value.Value.Value));
            }



        }




    }


   [Serializable]
    public partial class Param
    {

        public Param(Type paramType, object paramValue)
        {
            this.Type = paramType;

            this.Value = paramValue;
        }

        public Type Type { get; set; }

        public object Value { get; set; }

    }
}
