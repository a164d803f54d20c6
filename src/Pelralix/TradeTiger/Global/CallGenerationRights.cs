/*
 * Holds rights decoded from one comma-separated record: a module id, a generation id and a
 * super-mentor flag, set by the constructor from the first three fields.
 */
using System;

namespace Pelralix.TradeTiger.Global
{
    public class CallGenerationRights
    {
        private int _moduleId = 0;
        private int _generationId = 0;
        private bool _mentorType = false;

        public CallGenerationRights(string actualData)
        {
            // Fields are read by position, so extra fields are ignored; fewer than three throw
            // IndexOutOfRangeException, and non-numeric text throws FormatException.
            string[] dataWords = actualData.Split(',');
            ModuleId = Convert.ToInt32(dataWords[0]);
            GenerationId = Convert.ToInt32(dataWords[1]);
            // Only 1 sets the flag: "5,12,1" gives true, while "5,12,0" or "5,12,2" gives false.
            if ((Convert.ToInt32(dataWords[2]) == 1))
            {
                IsSuperMentor = true;
            }
            else
            {
                IsSuperMentor = false;
            }
        }

        public int ModuleId
        {
            get { return _moduleId; }
            set { _moduleId = value; }
        }
        public int GenerationId
        {
            get { return _generationId; }
            set { _generationId = value; }
        }
        public bool IsSuperMentor
        {
            get { return _mentorType; }
            set { _mentorType = value; }
        }

    }
}
