/*
 * Abstract base for conditions that decide which Object Explorer items belong in a custom folder.
 * Each instance gets a fresh GUID as its Id, and the base describes nothing and matches nothing,
 * so subclasses override Matches, GetDescription, Name or Id. FromXml chooses which subclass to
 * build from the element's Type attribute.
 */
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using System;
using System.Xml.Linq;

namespace SSMSToolsPackFeatures.OeCustomFolders
{
    internal abstract class CustomFolderCondition
    {
        private string id;
        private string name;
        private bool toBeDeleted;

        public CustomFolderCondition()
        {
            Id = Guid.NewGuid().ToString();
        }

        public virtual string Id
        {
            get { return id; }
            private set { id = value; }
        }

        public virtual string Name
        {
            get { return name; }
            private set { name = value; }
        }

        public bool ToBeDeleted
        {
            get
            {
                return this.toBeDeleted;
            }
            set
            {
                this.toBeDeleted = value;
            }
        }

        /// <summary>
        /// Matching on Type is case-sensitive; an unknown Type returns null, and any missing
        /// attribute throws when its Value is read.
        /// </summary>
        public static CustomFolderCondition FromXml(XElement element)
        {
            string type = element.Attribute("Type").Value;
            if (type == "condition")
            {
                // Enum.Parse is called without ignoreCase, so a name not spelled exactly as a
                // ConditionTypeEnum member throws.
                var conditionType = Enum.Parse(typeof(ConditionTypeEnum), element.Attribute("ConditionType").Value);
                var conditionValue = element.Attribute("Value").Value;
                return new CustomFolderCondition2((ConditionTypeEnum)conditionType, conditionValue);
            }
            else
            if (type == "object")
            {
                var serverName = element.Attribute("ServerName").Value;
                var objectName = element.Attribute("ObjectName").Value;
                return new StringPairCondition(serverName, objectName);
            }
            else
                return null;
        }

        public virtual string GetDescription()
        {
            return "";
        }

        public virtual bool Matches(INavigableItem item, bool recursive)
        {
            return false;
        }

        /// <summary>
        /// Name is never assigned in this class, so this returns null unless a subclass overrides
        /// Name.
        /// </summary>
        public string GetDisplayName()
        {
            return this.Name;
        }
    }
}
