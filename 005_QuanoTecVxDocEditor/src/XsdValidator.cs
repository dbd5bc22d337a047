/*
 * Checks XML text against the stored XSD and collects every warning and error as text. Each call
 * parses the schema again and removes its includes, along with the Signature reference in
 * FatturaElettronicaType. It then loads the XML into an XmlDocument and validates it against that
 * schema. Each message is stored with its severity prefix and also written to the console.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.IO;

namespace QuanoTec.VxDocEditor
{
    internal class XsdValidator
    {
        public string Xsd { get; private set; }

        public List<string> ValidationMessages { get; private set; }

        /// <summary>
        /// Clears includes and imports, then searches the first complex type named
        /// FatturaElettronicaType and removes the first element in its top sequence that refers to
        /// Signature. The removal waits until the inner loop ends so the collection is not changed
        /// while being enumerated. The outer loop stops after that type.
        /// </summary>
        private void RemoveSignatureRefFromSchema(XmlSchema schema)
        {
            bool found = false;

            schema.Includes.Clear();

            foreach (XmlSchemaObject obj in schema.Items)
            {
                if (obj.GetType() == typeof(XmlSchemaComplexType))
                {
                    XmlSchemaComplexType complexType = obj as XmlSchemaComplexType;
                    if (complexType.Name == "FatturaElettronicaType")
                    {
                        XmlSchemaSequence sequence = complexType.Particle as XmlSchemaSequence;
                        if (sequence != null)
                        {
                            XmlSchemaObject itemToRemove = null;
                            foreach (XmlSchemaObject item in sequence.Items)
                            {
                                XmlSchemaElement element = item as XmlSchemaElement;
                                if (element != null && element.RefName.Name == "Signature")
                                {
                                    itemToRemove = element;
                                    break;
                                }
                            }

                            if (itemToRemove != null)
                            {
                                sequence.Items.Remove(itemToRemove);
                            }
                        }
                        found = true;
                    }
                }

                if (found)
                {
                    break;
                }
            }
        }

        public XsdValidator(string xsd)
        {
            Xsd = xsd;
            ValidationMessages = new List<string>();
        }

        public void ValidateXml(string xml)
        {
            // Messages from the previous call are discarded.
            ValidationMessages.Clear();

            XmlTextReader xsdReader = new XmlTextReader(new StringReader(Xsd));
            xsdReader.XmlResolver = null;
            // With a null handler, a schema error throws instead of being collected.
            XmlSchema schema = XmlSchema.Read(xsdReader, null);

            // do not validate the signature
            RemoveSignatureRefFromSchema(schema);

            XmlReaderSettings settings = new XmlReaderSettings();
            settings.ValidationType = ValidationType.Schema;

            XmlReader reader = XmlReader.Create(new StringReader(xml), settings);
            XmlDocument doc = new XmlDocument();
            // Malformed XML throws here, before any message is collected.
            doc.Load(reader);
            // The edited schema is attached to the document only after loading, and the check
            // itself happens in Validate.
            doc.Schemas.Add(schema);

            ValidationEventHandler validator = new ValidationEventHandler(ValidationEventHandler);
            // Because a handler is given, validation problems are reported through it rather than
            // thrown, so the list can hold several messages.
            doc.Validate(validator);
        }

        private void ValidationEventHandler(object sender, ValidationEventArgs e)
        {
            string message = string.Empty;

            // Each message starts with WARNING: or ERROR: depending on severity.
            if (e.Severity == XmlSeverityType.Warning)
            {
                message = "WARNING: ";
            }
            else if (e.Severity == XmlSeverityType.Error)
            {
                message = "ERROR: ";
            }

            message += e.Message;
            ValidationMessages.Add(message);
            Console.WriteLine(message);
        }
    }
}
