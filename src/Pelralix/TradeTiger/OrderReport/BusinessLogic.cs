using System.Collections.Generic;
using System.Linq;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// The voice logger's column sets, as the header record of a voice logger reply names them:
    /// the order set (AO, pending and completed orders) and the CL set (every other position).
    /// WriteVoiceLoggerData stores each from the header fields and sizes its rows and table by it.
    /// </summary>
    public class BusinessLogic
    {
        public static BusinessLogic Instance { get; } = new BusinessLogic();

        private VoiceLoggerColumn[] voiceLoggerBusinessDataColumnNames = new VoiceLoggerColumn[0];
        private VoiceLoggerColumn[] voiceLoggerCLDataColumnNames = new VoiceLoggerColumn[0];

        public void SetVoiceLoggerBusinessDataColumnNames(List<string> fields)
        {
            voiceLoggerBusinessDataColumnNames = fields.Select(field => new VoiceLoggerColumn { ColumnName = field, FieldName = field }).ToArray();
        }

        public VoiceLoggerColumn[] GetVoiceLoggerBusinessDataColumnNames()
        {
            return voiceLoggerBusinessDataColumnNames;
        }

        public void SetVoiceLoggerCLDataColumnNames(List<string> fields)
        {
            voiceLoggerCLDataColumnNames = fields.Select(field => new VoiceLoggerColumn { ColumnName = field, FieldName = field }).ToArray();
        }

        public VoiceLoggerColumn[] GetVoiceLoggerCLDataColumnNames()
        {
            return voiceLoggerCLDataColumnNames;
        }
    }

    /// <summary>
    /// One voice logger column: its name in the header record (ColumnName for the order set,
    /// FieldName for the CL set) and its type name ("string", "decimal", "int", "datetime"; the
    /// header gives none, so it stays unset and the column keeps the default type, text).
    /// </summary>
    public class VoiceLoggerColumn
    {
        public string ColumnName { get; set; }
        public string FieldName { get; set; }
        public string ColumnType { get; set; }
    }
}
