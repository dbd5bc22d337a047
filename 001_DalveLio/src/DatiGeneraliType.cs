/*
 * Models the general data of the document and the documents it refers to. Each property wraps one
 * private field for XmlSerializer, with unqualified element form.
 */
namespace DalveLio
{
    using System.Xml.Serialization;
    using System.Xml.Schema;
    
    
    /// <summary>
    /// This class is a pure container with no amounts and no Specified flags. Every member is a
    /// reference, and its element appears only when it is non-null.
    /// </summary>
    [System.SerializableAttribute()]
    public class DatiGeneraliType {
        
        private DatiGeneraliDocumentoType datiGeneraliDocumentoField;
        
        private DatiDocumentiCorrelatiType[] datiOrdineAcquistoField;
        
        private DatiDocumentiCorrelatiType[] datiContrattoField;
        
        private DatiDocumentiCorrelatiType[] datiConvenzioneField;
        
        private DatiDocumentiCorrelatiType[] datiRicezioneField;
        
        private DatiDocumentiCorrelatiType[] datiFattureCollegateField;
        
        private DatiDDTType[] datiDDTField;
        
        private DatiTrasportoType datiTrasportoField;
        
        /// <summary>
        /// This is the one single-document block here. Its own members decide which amounts, dates
        /// and flags appear inside it.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DatiGeneraliDocumentoType DatiGeneraliDocumento {
            get {
                return this.datiGeneraliDocumentoField;
            }
            set {
                this.datiGeneraliDocumentoField = value;
            }
        }
        
        /// <summary>
        /// The five DatiDocumentiCorrelatiType arrays share one item type. On read, only the
        /// element name decides which array an item lands in. On write, each item is emitted under
        /// the name of the array that holds it, so moving an item between arrays changes its
        /// element name.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("DatiOrdineAcquisto", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DatiDocumentiCorrelatiType[] DatiOrdineAcquisto {
            get {
                return this.datiOrdineAcquistoField;
            }
            set {
                this.datiOrdineAcquistoField = value;
            }
        }
        
        /// <summary>
        /// Each item is written as a separate DatiContratto sibling, in array order, with no
        /// wrapping list element. A null array writes nothing.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("DatiContratto", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DatiDocumentiCorrelatiType[] DatiContratto {
            get {
                return this.datiContrattoField;
            }
            set {
                this.datiContrattoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("DatiConvenzione", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DatiDocumentiCorrelatiType[] DatiConvenzione {
            get {
                return this.datiConvenzioneField;
            }
            set {
                this.datiConvenzioneField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("DatiRicezione", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DatiDocumentiCorrelatiType[] DatiRicezione {
            get {
                return this.datiRicezioneField;
            }
            set {
                this.datiRicezioneField = value;
            }
        }
        
        /// <summary>
        /// DatiFattureCollegate follows the same repeated-element rule. Its items cannot be told
        /// apart from the other related-document arrays except by the element name.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("DatiFattureCollegate", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DatiDocumentiCorrelatiType[] DatiFattureCollegate {
            get {
                return this.datiFattureCollegateField;
            }
            set {
                this.datiFattureCollegateField = value;
            }
        }
        
        /// <summary>
        /// DatiDDT has its own item type, unlike the five related-document arrays above, but it is
        /// written the same way: one element per item.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("DatiDDT", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DatiDDTType[] DatiDDT {
            get {
                return this.datiDDTField;
            }
            set {
                this.datiDDTField = value;
            }
        }
        
        /// <summary>
        /// This is a single optional block. If it is left null, no DatiTrasporto element is
        /// written.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DatiTrasportoType DatiTrasporto {
            get {
                return this.datiTrasportoField;
            }
            set {
                this.datiTrasportoField = value;
            }
        }
    }
}
