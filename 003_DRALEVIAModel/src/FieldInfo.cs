/*
 * Holds one field's settings as plain data: two 64-bit identifiers, six strings and three flags.
 * Each value sits behind a get/set property with no checks, so whatever a caller assigns is stored
 * and returned unchanged.
 */
using System;

namespace DRALEVIA.Model
{
    public class FieldInfo
    {
        private Int64 Id;

        
        private Int64 typeId;

        
        private string moduleName;

        private string eName;

        private string cName;

        private string type;

        private string description;

        private string selectValue;

        private bool isUnique;

        private bool isNotNull;

        private bool isTag;

        /// <summary>
        /// Sets all six string fields to empty, so a freshly built instance never returns null from
        /// them. ID and TypeId start at 0 and the three flags at false. A later assignment can
        /// still store null, because the setters do not check.
        /// </summary>
        public FieldInfo()
        {
            moduleName = "";
            eName = "";
            cName = "";
            type = "";
            description = "";
            selectValue = "";
        }

        /// <summary>
        /// Reads and writes the private field Id, whose name differs from this property only in
        /// letter case.
        /// </summary>
        public Int64 ID
        {
            set { Id = value; }
            get { return Id; }
        }

        public Int64 TypeId
        {
            set { typeId = value; }
            get { return typeId; }
        }

        public string ModuleName
        {
            get { return moduleName; }
            set { moduleName = value; }
        }

        public string EName
        {
            get { return eName; }
            set { eName = value; }
        }

        public string CName
        {
            get { return cName; }
            set { cName = value; }
        }

        public string Type
        {
            get { return type; }
            set { type = value; }
        }

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public string SelectValue
        {
            get { return selectValue; }
            set { selectValue = value; }
        }

        public bool IsUnique
        {
            get { return isUnique; }
            set { isUnique = value; }
        }

        public bool IsNotNull
        {
            get { return isNotNull; }
            set { isNotNull = value; }
        }

        public bool IsTag
        {
            get { return isTag; }
            set { isTag = value; }
        }
    }
}
