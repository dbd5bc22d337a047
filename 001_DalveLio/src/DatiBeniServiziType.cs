/*
 * Models the goods and services: the detail lines and the summary by rate. Each property wraps one
 * private field for XmlSerializer, with unqualified element form.
 */
namespace DalveLio
{
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    
    
    [System.SerializableAttribute()]
    public class DatiBeniServiziType {
        
        private List<DettaglioLineeType> dettaglioLineeField;
        
        private List<DatiRiepilogoType> datiRiepilogoField;
        
        [System.Xml.Serialization.XmlElementAttribute("DettaglioLinee", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<DettaglioLineeType> DettaglioLinee {
            get {
                return this.dettaglioLineeField;
            }
            set {
                this.dettaglioLineeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("DatiRiepilogo", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<DatiRiepilogoType> DatiRiepilogo {
            get {
                return this.datiRiepilogoField;
            }
            set {
                this.datiRiepilogoField = value;
            }
        }
    }
}
