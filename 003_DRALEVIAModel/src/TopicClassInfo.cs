/*
 * Pairs a 16-bit ID with a name. ID can be at most 32767, and Name is null until set.
 */
using System;

namespace DRALEVIA.Model
{
    public class TopicClassInfo
    {
           private Int16 Id;

        

        private string name;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }


        public Int16 ID
        {
            set { Id = value; }
            get { return Id; }
        }
    }
}
