/*
 * Builds a lookup model from an XSD string the first time FindNodeElement is called. The schema
 * tree is flattened into lists of elements, complex types and simple types. Complex types receive
 * their child elements through Parent and Children links. Each element records its position among
 * its siblings and whether it belongs to a choice alternative. FindNodeElement matches an editor
 * node by name and parent type and returns a copy of the element, or of its complex type, so
 * callers can inspect occurrence bounds, position and children.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Schema;

namespace QuanoTec.VxDocEditor
{
    internal class XsdDocument
    {
        /// <summary>
        /// Holds both named complex types and anonymous ones, which are registered under their
        /// owner element's name; their Children are entries from the elements list.
        /// </summary>
        private List<XsdElement> complexTypes = new List<XsdElement>();
        private List<XsdElement> simpleTypes = new List<XsdElement>();
        /// <summary>
        /// Holds every element met at any depth, in walk order, so one name can appear several
        /// times under different parent types.
        /// </summary>
        private List<XsdElement> elements = new List<XsdElement>();
        private string xsd;
        /// <summary>
        /// False until LoadElements runs; FindNodeElement uses it to load only once.
        /// </summary>
        private bool elementsLoaded;

        public XsdDocument(string xsd)
        {
            this.xsd = xsd;
            this.elementsLoaded = false;
        }

        /// <summary>
        /// Only top-level schema items are walked; included or imported schemas are not followed,
        /// since the resolver is null. If the schema cannot be read, the lists stay empty and the
        /// loaded flag is still set.
        /// </summary>
        private void LoadElements()
        {
            XmlTextReader xsdReader = new XmlTextReader(new StringReader(this.xsd));
            xsdReader.XmlResolver = null;
            XmlSchema schema = XmlSchema.Read(xsdReader, new ValidationEventHandler(ValidationCallback));
            if (schema != null)
            {
                this.complexTypes = new List<XsdElement>();
                this.simpleTypes = new List<XsdElement>();
                this.elements = new List<XsdElement>();

                // Items are walked in document order, so an element can come before or after its
                // named type. Both orders still mark it complex, because AddElement checks the
                // types seen so far and AddComplexType fixes up the elements seen so far.
                foreach (XmlSchemaObject obj in schema.Items)
                {
                    if (obj.GetType() == typeof(XmlSchemaElement))
                    {
                        // Top-level elements have no siblings to count, so they all get position
                        // 0.
                        int index = 0;
                        this.AddElement(obj as XmlSchemaElement, index);
                    }
                    else if (obj.GetType() == typeof(XmlSchemaComplexType))
                    {
                        this.AddComplexType(obj as XmlSchemaComplexType);
                    }
                    else if (obj.GetType() == typeof(XmlSchemaSimpleType))
                    {
                        this.AddSimpleType(obj as XmlSchemaSimpleType);
                    }
                }
            }
            this.elementsLoaded = true;
        }

        private void AddSimpleType(XmlSchemaSimpleType simpleType)
        {
            this.simpleTypes.Add(new XsdElement() { Name = simpleType.Name, IsComplexType = false, Type = simpleType.Name });
        }

        private void AddComplexType(XmlSchemaComplexType complexType)
        {
            this.complexTypes.Add(new XsdElement() { Name = complexType.Name, IsComplexType = true, Type = complexType.Name });

            // elements already added with this type are complex types too
            foreach (XsdElement element in this.elements.Where(p => p.Type == complexType.Name))
            {
                element.IsComplexType = true;
            }

            // Only a direct sequence particle is walked; a type whose content is a choice, an all
            // or derived content adds no children here.
            XmlSchemaSequence sequence = complexType.Particle as XmlSchemaSequence;
            if (sequence != null)
            {
                // The children of each named type are numbered from zero.
                int index = 0;
                this.AddSequence(sequence, ref index);
            }
        }

        /// <summary>
        /// The index is passed by reference so numbering runs on through sequences nested in
        /// choices. For example, sequence [A, choice{sequence[B,C], D}, E] numbers A=0, B=1, C=2,
        /// D=3 and E=4. Skipped elements do not advance the count.
        /// </summary>
        private void AddSequence(XmlSchemaSequence sequence, ref int index)
        {
            foreach (XmlSchemaObject item in sequence.Items)
            {
                if (item.GetType() == typeof(XmlSchemaElement))
                {
                    XmlSchemaElement element = item as XmlSchemaElement;
                    if (this.AddElement(element, index))
                    {
                        index = index + 1;
                    }
                }
                else if (item.GetType() == typeof(XmlSchemaChoice))
                {
                    foreach (XmlSchemaObject choiceItem in (item as XmlSchemaChoice).Items)
                    {
                        if (choiceItem.GetType() == typeof(XmlSchemaSequence))
                        {
                            XmlSchemaSequence choiceSequence = choiceItem as XmlSchemaSequence;
                            this.AddSequence(choiceSequence, ref index);
                        }
                        else if (choiceItem.GetType() == typeof(XmlSchemaElement))
                        {
                            XmlSchemaElement choiceElement = choiceItem as XmlSchemaElement;
                            if (this.AddElement(choiceElement, index))
                            {
                                index = index + 1;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns false, adding nothing, only when GetElementName gives null; callers advance the
        /// sibling index only on true.
        /// </summary>
        private bool AddElement(XmlSchemaElement element, int index)
        {
            string name = GetElementName(element);
            if (name == null)
            {
                return false;
            }

            // Type is the local name of the declared type and is empty for inline types and refs.
            // An unbounded maxOccurs arrives as decimal.MaxValue.
            XsdElement xsdElement = new XsdElement()
            {
                Name = name,
                Type = element.SchemaTypeName.Name,
                IsComplexType = false,
                MinOccurs = element.MinOccurs,
                MaxOccurs = element.MaxOccurs,
                Index = index,
                IsAlternative = false
            };
            this.elements.Add(xsdElement);

            // Matches a complex type already registered under this element's type name; a type
            // declared later sets the flag in AddComplexType.
            if (this.AlreadyAddedHasComplexType(element))
            {
                xsdElement.IsComplexType = true;
            }

            if (DetermineAlternative(element))
            {
                xsdElement.IsAlternative = true;
            }

            // GetComplexTypeSequence registers the anonymous type and walks its sequence, where
            // nested children number from zero.
            this.GetComplexTypeSequence(element);

            // The nearest enclosing complex type, named or anonymous, receives this element as a
            // child; top-level elements have none.
            XmlSchemaComplexType parentComplexType = GetParentComplexType(element);
            if (parentComplexType != null)
            {
                this.AddElementToParent(xsdElement, parentComplexType);
            }

            return true;
        }

        private XmlSchemaSequence GetComplexTypeSequence(XmlSchemaElement element)
        {
            XmlSchemaSequence sequence = null;

            // Only inline complex types are handled, either with a restriction whose particle is a
            // sequence or with a direct sequence; extensions and other particles add nothing.
            if (element.SchemaType != null && element.SchemaType.GetType() == typeof(XmlSchemaComplexType))
            {
                XmlSchemaComplexType complexType = element.SchemaType as XmlSchemaComplexType;
                if (complexType.ContentModel != null)
                {
                    if (complexType.ContentModel.Content.GetType() == typeof(XmlSchemaComplexContentRestriction))
                    {
                        XmlSchemaComplexContentRestriction restriction = complexType.ContentModel.Content as XmlSchemaComplexContentRestriction;
                        if (restriction.Particle != null && restriction.Particle.GetType() == typeof(XmlSchemaSequence))
                        {
                            sequence = restriction.Particle as XmlSchemaSequence;
                            // The type is registered under the element's name, which is where
                            // FindNodeElement looks when the element's Type is empty.
                            this.AddElementToComplexType(element);
                            XmlSchemaSequence restrictionSequence = restriction.Particle as XmlSchemaSequence;
                            int index = 0;
                            this.AddSequence(restrictionSequence, ref index);
                        }
                    }
                }
                else if (complexType.Particle != null && complexType.Particle.GetType() == typeof(XmlSchemaSequence))
                {
                    sequence = complexType.Particle as XmlSchemaSequence;
                    this.AddElementToComplexType(element);
                    XmlSchemaSequence complexTypeSequence = complexType.Particle as XmlSchemaSequence;
                    int index = 0;
                    this.AddSequence(complexTypeSequence, ref index);
                }
            }

            return sequence;
        }

        private void AddElementToParent(XsdElement element, XmlSchemaComplexType parentComplexType)
        {
            string complexTypeName = GetComplexTypeName(parentComplexType);
            // The first type entry with that name receives the child; if there is none, the
            // element stays without a parent.
            XsdElement parent = this.complexTypes.Where(p => p.Name == complexTypeName).FirstOrDefault();
            if (parent != null)
            {
                parent.Children.Add(element);
                element.Parent = parent;
            }
        }

        /// <summary>
        /// A ref element takes the referenced local name. A Signature ref, in any letter case,
        /// yields null and is therefore left out of the model.
        /// </summary>
        private static string GetElementName(XmlSchemaElement element)
        {
            string name = element.Name;
            if (name == null)
            {
                name = element.RefName.Name;

                // the signature is not edited
                if (name != null && name.ToUpperInvariant() == "SIGNATURE")
                {
                    name = null;
                }
            }
            return name;
        }

        private static string GetComplexTypeName(XmlSchemaComplexType complexType)
        {
            string name = complexType.Name;
            if (name == null)
            {
                // anonymous complex type: use the name of the owner element
                name = (complexType.Parent as XmlSchemaElement).Name;
            }
            return name;
        }

        private void AddElementToComplexType(XmlSchemaElement element)
        {
            // A second element with the same name reuses the existing entry, so the children of
            // both declarations accumulate in it.
            if (this.complexTypes.Where(p => p.Name == element.Name).FirstOrDefault() == null)
            {
                this.complexTypes.Add(new XsdElement() { Name = element.Name, IsComplexType = true, Type = element.Name });
            }
        }

        /// <summary>
        /// True only for an element inside a sequence that itself sits directly in a choice. In
        /// choice{sequence[B,C], D}, B and C are alternatives but D is not.
        /// </summary>
        private static bool DetermineAlternative(XmlSchemaElement element)
        {
            bool isAlternative = false;

            if (element.Parent != null
                && element.Parent.GetType() == typeof(XmlSchemaSequence)
                && element.Parent.Parent.GetType() == typeof(XmlSchemaChoice))
            {
                isAlternative = true;
            }

            return isAlternative;
        }

        private bool AlreadyAddedHasComplexType(XmlSchemaElement element)
        {
            bool found = false;

            // The comparison uses local names only, so namespaces are ignored.
            if (this.complexTypes.Where(p => p.Name == element.SchemaTypeName.Name).FirstOrDefault() != null)
            {
                found = true;
            }

            return found;
        }

        private static XmlSchemaComplexType GetParentComplexType(XmlSchemaElement element)
        {
            XmlSchemaComplexType parentComplexType = null;

            XmlSchemaObject parent = element.Parent;
            // Climbs through sequences, choices and other particles up to the first complex type;
            // a top-level element reaches null.
            while (parent != null && parent.GetType() != typeof(XmlSchemaComplexType))
            {
                parent = parent.Parent;
            }

            if (parent != null)
            {
                parentComplexType = parent as XmlSchemaComplexType;
            }

            return parentComplexType;
        }

        private static void ValidationCallback(object sender, ValidationEventArgs args)
        {
            if (args.Severity == XmlSeverityType.Warning)
            {
                Console.Write("WARNING: ");
            }
            else if (args.Severity == XmlSeverityType.Error)
            {
                Console.Write("ERROR: ");
            }

            // Schema read problems are only written to the console, so loading goes on with
            // whatever schema is returned.
            Console.WriteLine(args.Message);
        }

        public XsdElement FindNodeElement(XmlNodeViewModel node)
        {
            // The first call parses the schema; later calls reuse the lists.
            if (!this.elementsLoaded)
            {
                this.LoadElements();
            }

            XsdElement found = null;
            XsdElement result = null;

            // With a known parent, the element must belong to the complex type whose name equals
            // the parent's Type, or have no parent at all. The first match wins.
            if (node.Parent != null && node.Parent.Element != null)
            {
                found = this.elements.Where(p => p.Name == node.Name && (p.Parent == null || p.Parent.Name == node.Parent.Element.Type)).FirstOrDefault();
            }
            else
            {
                // A root node has its prefix stripped, so "p:Root" with prefix "p" is looked up as
                // "Root".
                string name = node.Name;
                if (!string.IsNullOrEmpty(node.Prefix))
                {
                    name = name.Replace(node.Prefix + ":", "");
                }
                found = this.elements.Where(p => p.Name == name).FirstOrDefault();
            }

            if (found != null)
            {
                if (found.IsComplexType)
                {
                    // An anonymous type has an empty Type but is registered under the element's
                    // name, so that name is used instead.
                    string typeName = found.Type;
                    if (string.IsNullOrEmpty(typeName))
                    {
                        typeName = found.Name;
                    }

                    XsdElement complexType = this.complexTypes.Where(p => p.Name == typeName).FirstOrDefault();
                    // The shared type entry takes this element's bounds and position. Each lookup
                    // overwrites them, while the copy returned below keeps the current values.
                    complexType.MinOccurs = found.MinOccurs;
                    complexType.MaxOccurs = found.MaxOccurs;
                    complexType.Index = found.Index;

                    result = new XsdElement();
                    // Copying protects the lists' entries from changes by the caller, but the
                    // children objects inside are shared.
                    result.CopyFrom(complexType);
                }
                else
                {
                    result = new XsdElement();
                    result.CopyFrom(found);
                }
            }

            // Null when no element matches.
            return result;
        }
    }
}
