/*
 * DataWindowFileds is a plain string key/value pair. cStudyInfo bundles a study's names and notes,
 * its IStudy and two style dictionaries keyed by string. Clone makes a deep copy by serializing
 * the whole object graph to memory with BinaryFormatter and reading it back.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using Pelralix.TradeTiger.Indicators;

namespace Pelralix.TradeTiger.WpfChart
{
    public class DataWindowFileds
    {
        public string StudyKey { get; set; }
        public string StudyValue { get; set; }
    }
    [Serializable]
    public class cStudyInfo : ICloneable
    {
        /// <summary>
        /// Both style dictionaries start empty, so callers can add to them without a null check.
        /// </summary>
        public cStudyInfo()
        {
            this.DicStudyStyles = new Dictionary<string, StudyStyles>();
            this.DicMacdStudyStyles = new Dictionary<string, MacdStudyStyles>();
        }
 
        public string studyName { get; set; }
        public string studyShortName { get; set; }
        public string studyNotes { get; set; }

        public IStudy IStudy { get; set; }
        public Dictionary<string, StudyStyles> DicStudyStyles { get; set; }
        public Dictionary<string, MacdStudyStyles> DicMacdStudyStyles { get; set; }
        #region ICloneable Members

        /// <summary>
        /// The round trip fails with a SerializationException unless every reachable object,
        /// including the IStudy implementation and all style objects, is serializable. The copy
        /// shares no references with the source, and callers must cast the returned object.
        /// </summary>
        public object Clone()
        {
            MemoryStream memStream = new MemoryStream();
            BinaryFormatter binaryFormatter = new BinaryFormatter(null, new System.Runtime.Serialization.StreamingContext(System.Runtime.Serialization.StreamingContextStates.All));
            binaryFormatter.Serialize(memStream, this);
            memStream.Seek(0, SeekOrigin.Begin);
            object newObject = binaryFormatter.Deserialize(memStream);
            memStream.Close();
            return newObject;
        }

        #endregion
    }
} //cStudyInfo;
