/*
 * Holds one schema element or complex type: its name, type name, complex flag, occurrence bounds,
 * position among siblings, choice-alternative flag, and parent and child links.
 */
using System;
using System.Collections.Generic;

namespace QuanoTec.VxDocEditor
{
    internal class XsdElement
    {
        private List<XsdElement> children;

        public XsdElement Parent { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public bool IsComplexType { get; set; }
        public decimal MinOccurs { get; set; }
        public decimal MaxOccurs { get; set; }
        public int Index { get; set; }
        public bool IsAlternative { get; set; }

        internal List<XsdElement> Children
        {
            get
            {
                return this.children;
            }
        }

        public XsdElement()
        {
            this.children = new List<XsdElement>();
        }

        /// <summary>
        /// Copies every field and appends the source's children to this instance's own list, so the
        /// child objects and Parent are shared. Calling it on an instance that already has children
        /// adds to them.
        /// </summary>
        public void CopyFrom(XsdElement xsdElement)
        {
            this.Parent = xsdElement.Parent;
            this.Name = xsdElement.Name;
            this.Type = xsdElement.Type;
            this.IsComplexType = xsdElement.IsComplexType;
            this.MinOccurs = xsdElement.MinOccurs;
            this.MaxOccurs = xsdElement.MaxOccurs;
            this.Index = xsdElement.Index;
            this.IsAlternative = xsdElement.IsAlternative;

            foreach (XsdElement child in xsdElement.Children)
            {
                this.children.Add(child);
            }
        }
    }
}
