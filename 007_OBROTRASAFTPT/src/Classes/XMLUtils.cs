using System;
using System.IO;
using System.Xml.Serialization;
using System.Xml;
using System.Text;

namespace OBROTRA.SAFTPT.Classes
{
     public class XMLUtils
     {
         #region DeSerialize

         public static Header HeaderDeserialize(string FullPathFileName)
          {
               Header f = null;

               try
               {
                    XmlSerializer xmlser = new XmlSerializer(typeof(Header));
                    using (FileStream str = new FileStream(FullPathFileName, FileMode.Open, FileAccess.Read, FileShare.None))
                    {
                         f = (Header)xmlser.Deserialize(str);
                         str.Close();
                    }
               }
               catch
               { throw; }

               return f;
          }

        public static OBROTRA.SAFTPT.Classes.SAFT_1_02.Header HeaderDeserialize0102(string FullPathFileName)
         {
            OBROTRA.SAFTPT.Classes.SAFT_1_02.Header f = null;

             try
             {
                 XmlSerializer xmlser = new XmlSerializer(typeof(OBROTRA.SAFTPT.Classes.SAFT_1_02.Header));
                 using (FileStream str = new FileStream(FullPathFileName, FileMode.Open, FileAccess.Read, FileShare.None))
                 {
                     f = (OBROTRA.SAFTPT.Classes.SAFT_1_02.Header)xmlser.Deserialize(str);
                     str.Close();
                 }
             }
             catch
             { throw; }

             return f;
         }

         public static OBROTRA.SAFTPT.Classes.SAFT_1_03.Header HeaderDeserialize0103(string FullPathFileName)
         {
             OBROTRA.SAFTPT.Classes.SAFT_1_03.Header f = null;

             try
             {
                 XmlSerializer xmlser = new XmlSerializer(typeof(OBROTRA.SAFTPT.Classes.SAFT_1_03.Header));
                 using (FileStream str = new FileStream(FullPathFileName, FileMode.Open, FileAccess.Read, FileShare.None))
                 {
                     f = (OBROTRA.SAFTPT.Classes.SAFT_1_03.Header)xmlser.Deserialize(str);
                     str.Close();
                 }
             }
             catch
             { throw; }

             return f;
         }
	
          public static Customer[] CustomersDeserialize(string FullPathFileName)
          {
               Customer[] f = null;

               try
               {
                    XmlSerializer xmlser = new XmlSerializer(typeof(Customer[]));
                    using (FileStream str = new FileStream(FullPathFileName, FileMode.Open, FileAccess.Read, FileShare.None))
                    {
                         f = (Customer[])xmlser.Deserialize(str);
                         str.Close();
                    }
               }
               catch
               { throw; }

               return f;
          }

          public static OBROTRA.SAFTPT.Classes.SAFT_1_02.Customer[] CustomersDeserialize0102(string FullPathFileName)
          {
              OBROTRA.SAFTPT.Classes.SAFT_1_02.Customer[] f = null;

              try
              {
                  XmlSerializer xmlser = new XmlSerializer(typeof(OBROTRA.SAFTPT.Classes.SAFT_1_02.Customer[]));
                  using (FileStream str = new FileStream(FullPathFileName, FileMode.Open, FileAccess.Read, FileShare.None))
                  {
                      f = (OBROTRA.SAFTPT.Classes.SAFT_1_02.Customer[])xmlser.Deserialize(str);
                      str.Close();
                  }
              }
              catch
              { throw; }

              return f;
          }


          public static OBROTRA.SAFTPT.Classes.SAFT_1_03.Customer[] CustomersDeserialize0103(string FullPathFileName)
          {
              OBROTRA.SAFTPT.Classes.SAFT_1_03.Customer[] f = null;

              try
              {
                  XmlSerializer xmlser = new XmlSerializer(typeof(OBROTRA.SAFTPT.Classes.SAFT_1_03.Customer[]));
                  using (FileStream str = new FileStream(FullPathFileName, FileMode.Open, FileAccess.Read, FileShare.None))
                  {
                      f = (OBROTRA.SAFTPT.Classes.SAFT_1_03.Customer[])xmlser.Deserialize(str);
                      str.Close();
                  }
              }
              catch
              { throw; }

              return f;
          }


          public static Supplier[] SuppliersDeserialize(string FullPathFileName)
          {
               Supplier[] f = null;

               try
               {
                    XmlSerializer xmlser = new XmlSerializer(typeof(Supplier[]));
                    using (FileStream str = new FileStream(FullPathFileName, FileMode.Open, FileAccess.Read, FileShare.None))
                    {
                         f = (Supplier[])xmlser.Deserialize(str);
                         str.Close();
                    }
               }
               catch
               { throw; }

               return f;
          }

          public static OBROTRA.SAFTPT.Classes.SAFT_1_02.Supplier[] SuppliersDeserialize0102(string FullPathFileName)
          {
              OBROTRA.SAFTPT.Classes.SAFT_1_02.Supplier[] f = null;

              try
              {
                  XmlSerializer xmlser = new XmlSerializer(typeof(OBROTRA.SAFTPT.Classes.SAFT_1_02.Supplier[]));
                  using (FileStream str = new FileStream(FullPathFileName, FileMode.Open, FileAccess.Read, FileShare.None))
                  {
                      f = (OBROTRA.SAFTPT.Classes.SAFT_1_02.Supplier[])xmlser.Deserialize(str);
                      str.Close();
                  }
              }
              catch
              { throw; }

              return f;
          }

          public static OBROTRA.SAFTPT.Classes.SAFT_1_03.Supplier[] SuppliersDeserialize0103(string FullPathFileName)
          {
              OBROTRA.SAFTPT.Classes.SAFT_1_03.Supplier[] f = null;

              try
              {
                  XmlSerializer xmlser = new XmlSerializer(typeof(OBROTRA.SAFTPT.Classes.SAFT_1_03.Supplier[]));
                  using (FileStream str = new FileStream(FullPathFileName, FileMode.Open, FileAccess.Read, FileShare.None))
                  {
                      f = (OBROTRA.SAFTPT.Classes.SAFT_1_03.Supplier[])xmlser.Deserialize(str);
                      str.Close();
                  }
              }
              catch
              { throw; }

              return f;
          }

          public static Product[] ProductsDeserialize(string FullPathFileName)
          {
               Product[] f = null;

               try
               {
                    XmlSerializer xmlser = new XmlSerializer(typeof(Product[]));
                    using (FileStream str = new FileStream(FullPathFileName, FileMode.Open, FileAccess.Read, FileShare.None))
                    {
                         f = (Product[])xmlser.Deserialize(str);
                         str.Close();
                    }
               }
               catch
               { throw; }

               return f;
          }

          public static OBROTRA.SAFTPT.Classes.SAFT_1_02.Product[] ProductsDeserialize0102(string FullPathFileName)
          {
              OBROTRA.SAFTPT.Classes.SAFT_1_02.Product[] f = null;

              try
              {
                  XmlSerializer xmlser = new XmlSerializer(typeof(OBROTRA.SAFTPT.Classes.SAFT_1_02.Product[]));
                  using (FileStream str = new FileStream(FullPathFileName, FileMode.Open, FileAccess.Read, FileShare.None))
                  {
                      f = (OBROTRA.SAFTPT.Classes.SAFT_1_02.Product[])xmlser.Deserialize(str);
                      str.Close();
                  }
              }
              catch
              { throw; }

              return f;
          }

          public static OBROTRA.SAFTPT.Classes.SAFT_1_03.Product[] ProductsDeserialize0103(string FullPathFileName)
          {
              OBROTRA.SAFTPT.Classes.SAFT_1_03.Product[] f = null;

              try
              {
                  XmlSerializer xmlser = new XmlSerializer(typeof(OBROTRA.SAFTPT.Classes.SAFT_1_03.Product[]));
                  using (FileStream str = new FileStream(FullPathFileName, FileMode.Open, FileAccess.Read, FileShare.None))
                  {
                      f = (OBROTRA.SAFTPT.Classes.SAFT_1_03.Product[])xmlser.Deserialize(str);
                      str.Close();
                  }
              }
              catch
              { throw; }

              return f;
          }

          public static TaxTable[] TaxDeserialize(string FullPathFileName)
          {
               TaxTable[] f = null;

               try
               {
                    XmlSerializer xmlser = new XmlSerializer(typeof(TaxTable[]));
                    using (FileStream str = new FileStream(FullPathFileName, FileMode.Open, FileAccess.Read, FileShare.None))
                    {
                         f = (TaxTable[])xmlser.Deserialize(str);
                         str.Close();
                    }
               }
               catch
               { throw; }

               return f;
          }

          public static OBROTRA.SAFTPT.Classes.SAFT_1_02.TaxTable[] TaxDeserialize0102(string FullPathFileName)
          {
              OBROTRA.SAFTPT.Classes.SAFT_1_02.TaxTable[] f = null;

              try
              {
                  XmlSerializer xmlser = new XmlSerializer(typeof(OBROTRA.SAFTPT.Classes.SAFT_1_02.TaxTable[]));
                  using (FileStream str = new FileStream(FullPathFileName, FileMode.Open, FileAccess.Read, FileShare.None))
                  {
                      f = (OBROTRA.SAFTPT.Classes.SAFT_1_02.TaxTable[])xmlser.Deserialize(str);
                      str.Close();
                  }
              }
              catch
              { throw; }

              return f;
          }

          public static OBROTRA.SAFTPT.Classes.SAFT_1_03.TaxTable[] TaxDeserialize0103(string FullPathFileName)
          {
              OBROTRA.SAFTPT.Classes.SAFT_1_03.TaxTable[] f = null;

              try
              {
                  XmlSerializer xmlser = new XmlSerializer(typeof(OBROTRA.SAFTPT.Classes.SAFT_1_03.TaxTable[]));
                  using (FileStream str = new FileStream(FullPathFileName, FileMode.Open, FileAccess.Read, FileShare.None))
                  {
                      f = (OBROTRA.SAFTPT.Classes.SAFT_1_03.TaxTable[])xmlser.Deserialize(str);
                      str.Close();
                  }
              }
              catch
              { throw; }

              return f;
          }
	
          public static SourceDocuments SalesInvoicesDeserialize(string FullPathFileName)
          {
               SourceDocuments f = null;

               try
               {
                    XmlSerializer xmlser = new XmlSerializer(typeof(SourceDocuments));
                    using (FileStream str = new FileStream(FullPathFileName, FileMode.Open, FileAccess.Read, FileShare.None))
                    {
                         f = (SourceDocuments)xmlser.Deserialize(str);
                         str.Close();
                    }
               }
               catch
               { throw; }

               return f;
          }

          public static OBROTRA.SAFTPT.Classes.SAFT_1_02.SourceDocuments SourceDocumentsDeserialize0102(string FullPathFileName)
          {
              OBROTRA.SAFTPT.Classes.SAFT_1_02.SourceDocuments f = null;

              try
              {
                  XmlSerializer xmlser = new XmlSerializer(typeof(OBROTRA.SAFTPT.Classes.SAFT_1_02.SourceDocuments));
                  using (FileStream str = new FileStream(FullPathFileName, FileMode.Open, FileAccess.Read, FileShare.None))
                  {
                      f = (OBROTRA.SAFTPT.Classes.SAFT_1_02.SourceDocuments)xmlser.Deserialize(str);
                      str.Close();
                  }
              }
              catch
              { throw; }

              return f;
          }

          public static OBROTRA.SAFTPT.Classes.SAFT_1_03.SourceDocuments SourceDocumentsDeserialize0103(string FullPathFileName)
          {
              OBROTRA.SAFTPT.Classes.SAFT_1_03.SourceDocuments f = null;

              try
              {
                  XmlSerializer xmlser = new XmlSerializer(typeof(OBROTRA.SAFTPT.Classes.SAFT_1_03.SourceDocuments));
                  using (FileStream str = new FileStream(FullPathFileName, FileMode.Open, FileAccess.Read, FileShare.None))
                  {
                      f = (OBROTRA.SAFTPT.Classes.SAFT_1_03.SourceDocuments)xmlser.Deserialize(str);
                      str.Close();
                  }
              }
              catch
              { throw; }

              return f;
          }

          public static OBROTRA.SAFTPT.Classes.SAFT_1_02.AuditFile AuditFileDeserialize0102(string FullPathFileName)
          {
              OBROTRA.SAFTPT.Classes.SAFT_1_02.AuditFile f = null;

              try
              {
                  XmlSerializer xmlser = new XmlSerializer(typeof(OBROTRA.SAFTPT.Classes.SAFT_1_02.AuditFile));
                  using (FileStream str = new FileStream(FullPathFileName, FileMode.Open, FileAccess.Read, FileShare.None))
                  {
                      f = (OBROTRA.SAFTPT.Classes.SAFT_1_02.AuditFile)xmlser.Deserialize(str);
                      str.Close();
                  }
              }
              catch
              { throw; }

              return f;
          }

         public static OBROTRA.SAFTPT.Classes.SAFT_1_03.AuditFile AuditFileDeserialize0103(string FullPathFileName)
         {
             OBROTRA.SAFTPT.Classes.SAFT_1_03.AuditFile f = null;

             try
             {
                 XmlSerializer xmlser = new XmlSerializer(typeof(OBROTRA.SAFTPT.Classes.SAFT_1_03.AuditFile));
                 using (FileStream str = new FileStream(FullPathFileName, FileMode.Open, FileAccess.Read, FileShare.None))
                 {
                     f = (OBROTRA.SAFTPT.Classes.SAFT_1_03.AuditFile)xmlser.Deserialize(str);
                     str.Close();
                 }
             }
             catch
             { throw; }

             return f;
         }

          public static OBROTRA.SAFTPT.Classes.SAFT_1_02.FileProcResult ResponseFileDeserialize0102(string FullPathFileName)
          {
              OBROTRA.SAFTPT.Classes.SAFT_1_02.FileProcResult f = null;

              try
              {
                  XmlSerializer xmlser = new XmlSerializer(typeof(OBROTRA.SAFTPT.Classes.SAFT_1_02.FileProcResult));
                  using (FileStream str = new FileStream(FullPathFileName, FileMode.Open, FileAccess.Read, FileShare.None))
                  {
                      f = (OBROTRA.SAFTPT.Classes.SAFT_1_02.FileProcResult)xmlser.Deserialize(str);
                      str.Close();
                  }
              }
              catch
              { throw; }

              return f;
          }

         #endregion DeSerialize

         #region Serialize

          public static void HeaderSerialize(Header myObj, string FullPathFileName)
          {
               XmlSerializer xmlser = new XmlSerializer(typeof(Header));
               using (FileStream str = new FileStream(FullPathFileName, FileMode.Create, FileAccess.Write, FileShare.None))
               {
                    xmlser.Serialize(str, myObj);
                    str.Close();
               }
               myObj = null;
          }

          public static void HeaderSerialize0102(OBROTRA.SAFTPT.Classes.SAFT_1_02.Header myObj, string FullPathFileName)
          {
              XmlSerializer xmlser = new XmlSerializer(typeof(OBROTRA.SAFTPT.Classes.SAFT_1_02.Header));
              using (FileStream str = new FileStream(FullPathFileName, FileMode.Create, FileAccess.Write, FileShare.None))
              {
                  xmlser.Serialize(str, myObj);
                  str.Close();
              }
              myObj = null;
          }

          public static void HeaderSerialize0103(OBROTRA.SAFTPT.Classes.SAFT_1_03.Header myObj, string FullPathFileName)
          {
              XmlSerializer xmlser = new XmlSerializer(typeof(OBROTRA.SAFTPT.Classes.SAFT_1_03.Header));
              using (FileStream str = new FileStream(FullPathFileName, FileMode.Create, FileAccess.Write, FileShare.None))
              {
                  xmlser.Serialize(str, myObj);
                  str.Close();
              }
              myObj = null;
          }

          public static void CustomerSerialize(Customer[] myObj, string FullPathFileName)
          {
               XmlSerializer xmlser = new XmlSerializer(typeof(Customer[]));
               using (FileStream str = new FileStream(FullPathFileName, FileMode.Create, FileAccess.Write, FileShare.None))
               {
                    xmlser.Serialize(str, myObj);
                    str.Close();
               }
               myObj = null;
          }

          public static void CustomerSerialize0102(OBROTRA.SAFTPT.Classes.SAFT_1_02.Customer[] myObj, string FullPathFileName)
          {
              XmlSerializer xmlser = new XmlSerializer(typeof(OBROTRA.SAFTPT.Classes.SAFT_1_02.Customer[]));
              using (FileStream str = new FileStream(FullPathFileName, FileMode.Create, FileAccess.Write, FileShare.None))
              {
                  xmlser.Serialize(str, myObj);
                  str.Close();
              }
              myObj = null;
          }

          public static void CustomerSerialize0103(OBROTRA.SAFTPT.Classes.SAFT_1_03.Customer[] myObj, string FullPathFileName)
          {
              XmlSerializer xmlser = new XmlSerializer(typeof(OBROTRA.SAFTPT.Classes.SAFT_1_03.Customer[]));
              using (FileStream str = new FileStream(FullPathFileName, FileMode.Create, FileAccess.Write, FileShare.None))
              {
                  xmlser.Serialize(str, myObj);
                  str.Close();
              }
              myObj = null;
          }

          public static void SupplierSerialize(Supplier[] myObj, string FullPathFileName)
          {
               XmlSerializer xmlser = new XmlSerializer(typeof(Supplier[]));
               using (FileStream str = new FileStream(FullPathFileName, FileMode.Create, FileAccess.Write, FileShare.None))
               {
                    xmlser.Serialize(str, myObj);
                    str.Close();
               }
               myObj = null;
          }

          public static void SupplierSerialize0102(OBROTRA.SAFTPT.Classes.SAFT_1_02.Supplier[] myObj, string FullPathFileName)
          {
              XmlSerializer xmlser = new XmlSerializer(typeof(OBROTRA.SAFTPT.Classes.SAFT_1_02.Supplier[]));
              using (FileStream str = new FileStream(FullPathFileName, FileMode.Create, FileAccess.Write, FileShare.None))
              {
                  xmlser.Serialize(str, myObj);
                  str.Close();
              }
              myObj = null;
          }

          public static void SupplierSerialize0103(OBROTRA.SAFTPT.Classes.SAFT_1_03.Supplier[] myObj, string FullPathFileName)
          {
              XmlSerializer xmlser = new XmlSerializer(typeof(OBROTRA.SAFTPT.Classes.SAFT_1_03.Supplier[]));
              using (FileStream str = new FileStream(FullPathFileName, FileMode.Create, FileAccess.Write, FileShare.None))
              {
                  xmlser.Serialize(str, myObj);
                  str.Close();
              }
              myObj = null;
          }

          public static void TaxSerialize(TaxTable[] myObj, string FullPathFileName)
          {
               XmlSerializer xmlser = new XmlSerializer(typeof(TaxTable[]));
               using (FileStream str = new FileStream(FullPathFileName, FileMode.Create, FileAccess.Write, FileShare.None))
               {
                    xmlser.Serialize(str, myObj);
                    str.Close();
               }
               myObj = null;
          }

          public static void TaxSerialize0102(OBROTRA.SAFTPT.Classes.SAFT_1_02.TaxTable[] myObj, string FullPathFileName)
          {
              XmlSerializer xmlser = new XmlSerializer(typeof(OBROTRA.SAFTPT.Classes.SAFT_1_02.TaxTable[]));
              using (FileStream str = new FileStream(FullPathFileName, FileMode.Create, FileAccess.Write, FileShare.None))
              {
                  xmlser.Serialize(str, myObj);
                  str.Close();
              }
              myObj = null;
          }

          public static void TaxSerialize0103(OBROTRA.SAFTPT.Classes.SAFT_1_03.TaxTable[] myObj, string FullPathFileName)
          {
              XmlSerializer xmlser = new XmlSerializer(typeof(OBROTRA.SAFTPT.Classes.SAFT_1_03.TaxTable[]));
              using (FileStream str = new FileStream(FullPathFileName, FileMode.Create, FileAccess.Write, FileShare.None))
              {
                  xmlser.Serialize(str, myObj);
                  str.Close();
              }
              myObj = null;
          }

          public static void ProductSerialize(Product[] myObj, string FullPathFileName)
          {
               XmlSerializer xmlser = new XmlSerializer(typeof(Product[]));
               using (FileStream str = new FileStream(FullPathFileName, FileMode.Create, FileAccess.Write, FileShare.None))
               {
                    xmlser.Serialize(str, myObj);
                    str.Close();
               }
               myObj = null;
          }

          public static void ProductSerialize0102(OBROTRA.SAFTPT.Classes.SAFT_1_02.Product[] myObj, string FullPathFileName)
          {
              XmlSerializer xmlser = new XmlSerializer(typeof(OBROTRA.SAFTPT.Classes.SAFT_1_02.Product[]));
              using (FileStream str = new FileStream(FullPathFileName, FileMode.Create, FileAccess.Write, FileShare.None))
              {
                  xmlser.Serialize(str, myObj);
                  str.Close();
              }
              myObj = null;
          }

          public static void ProductSerialize0103(OBROTRA.SAFTPT.Classes.SAFT_1_03.Product[] myObj, string FullPathFileName)
          {
              XmlSerializer xmlser = new XmlSerializer(typeof(OBROTRA.SAFTPT.Classes.SAFT_1_03.Product[]));
              using (FileStream str = new FileStream(FullPathFileName, FileMode.Create, FileAccess.Write, FileShare.None))
              {
                  xmlser.Serialize(str, myObj);
                  str.Close();
              }
              myObj = null;
          }

          public static void SalesInvoiceSerialize(SourceDocuments myObj, string FullPathFileName)
          {
               XmlSerializer xmlser = new XmlSerializer(typeof(SourceDocuments));
               using (FileStream str = new FileStream(FullPathFileName, FileMode.Create, FileAccess.Write, FileShare.None))
               {
                    xmlser.Serialize(str, myObj);
                    str.Close();
               }
               myObj = null;
          }

          public static void SourceDocumentsSerialize0102(OBROTRA.SAFTPT.Classes.SAFT_1_02.SourceDocuments myObj, string FullPathFileName)
          {
              XmlSerializer xmlser = new XmlSerializer(typeof(OBROTRA.SAFTPT.Classes.SAFT_1_02.SourceDocuments));
              using (FileStream str = new FileStream(FullPathFileName, FileMode.Create, FileAccess.Write, FileShare.None))
              {
                  xmlser.Serialize(str, myObj);
                  str.Close();
              }
              myObj = null;
          }

          public static void SourceDocumentsSerialize0103(OBROTRA.SAFTPT.Classes.SAFT_1_03.SourceDocuments myObj, string FullPathFileName)
          {
              XmlSerializer xmlser = new XmlSerializer(typeof(OBROTRA.SAFTPT.Classes.SAFT_1_03.SourceDocuments));
              using (FileStream str = new FileStream(FullPathFileName, FileMode.Create, FileAccess.Write, FileShare.None))
              {
                  xmlser.Serialize(str, myObj);
                  str.Close();
              }
              myObj = null;
          }

          public static void AuditFileSerialize(AuditFile myObj, string FullPathFileName)
          {
               using (FileStream fs = new FileStream(FullPathFileName , FileMode.Create, FileAccess.Write, FileShare.None))
               {
                    XmlSerializer ser = new XmlSerializer(typeof(AuditFile));
                    XmlTextWriter writer = new XmlTextWriter(fs, Encoding.Default);
                    writer.Formatting = Formatting.Indented;
                    ser.Serialize(writer, myObj);
                    fs.Close();
               }
               myObj = null;
          }

          public static void AuditFileSerialize0102(OBROTRA.SAFTPT.Classes.SAFT_1_02.AuditFile myObj, string FullPathFileName)
          {
              using (FileStream fs = new FileStream(FullPathFileName, FileMode.Create, FileAccess.Write, FileShare.None))
              {
                  XmlSerializer ser = new XmlSerializer(typeof(OBROTRA.SAFTPT.Classes.SAFT_1_02.AuditFile));
                  XmlTextWriter writer = new XmlTextWriter(fs, Encoding.Default);
                  writer.Formatting = Formatting.Indented;
                  ser.Serialize(writer, myObj);
                  fs.Close();
              }
              myObj = null;
          }

          public static void AuditFileSerialize0103(OBROTRA.SAFTPT.Classes.SAFT_1_03.AuditFile myObj, string FullPathFileName)
          {
              using (FileStream fs = new FileStream(FullPathFileName, FileMode.Create, FileAccess.Write, FileShare.None))
              {
                  XmlSerializer ser = new XmlSerializer(typeof(OBROTRA.SAFTPT.Classes.SAFT_1_03.AuditFile));
                  XmlTextWriter writer = new XmlTextWriter(fs, Encoding.Default);
                  writer.Formatting = Formatting.Indented;
                  ser.Serialize(writer, myObj);
                  fs.Close();
              }
              myObj = null;
          }

          public static void InventoryFileSerialize(OBROTRA.SAFTPT.Classes.Stock_1_2.StockFile myObj, string FullPathFileName)
          {
              using (FileStream fs = new FileStream(FullPathFileName, FileMode.Create, FileAccess.Write, FileShare.None))
              {
                  XmlSerializer ser = new XmlSerializer(typeof(OBROTRA.SAFTPT.Classes.Stock_1_2.StockFile));
                  XmlTextWriter writer = new XmlTextWriter(fs, Encoding.Default);
                  writer.Formatting = Formatting.Indented;
                  ser.Serialize(writer, myObj);
                  fs.Close();
              }
              myObj = null;
          }

         #endregion Serialize
     }

     #region SAFT_1_01

     [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
     [System.SerializableAttribute()]
     [System.Diagnostics.DebuggerStepThroughAttribute()]
     [System.ComponentModel.DesignerCategoryAttribute("code")]
     [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:OECD:StandardAuditFile-Tax:PT_1.01_01")]
     [System.Xml.Serialization.XmlRootAttribute(Namespace="urn:OECD:StandardAuditFile-Tax:PT_1.01_01", IsNullable=false)]
     public class AuditFile {
        
          private Header headerField;
        
          private object[] masterFilesField;
        
          private GeneralLedgerEntries generalLedgerEntriesField;
        
          private SourceDocuments sourceDocumentsField;
        
          public Header Header
          {
               get
               {
                    return this.headerField;
               }
               set
               {
                    this.headerField = value;
               }
          }
        
          [System.Xml.Serialization.XmlArrayItemAttribute("TaxTable", typeof(TaxTable), IsNullable=false)]
          [System.Xml.Serialization.XmlArrayItemAttribute("Supplier", typeof(Supplier), IsNullable=false)]
          [System.Xml.Serialization.XmlArrayItemAttribute("Product", typeof(Product), IsNullable=false)]
          [System.Xml.Serialization.XmlArrayItemAttribute("Customer", typeof(Customer), IsNullable=false)]
          [System.Xml.Serialization.XmlArrayItemAttribute("GeneralLedger", typeof(GeneralLedger), IsNullable=false)]
          public object[] MasterFiles 
          {
               get
               {
                    return this.masterFilesField;
               }
               set
               {
                    this.masterFilesField = value;
               }
          }
        
          public GeneralLedgerEntries GeneralLedgerEntries 
          {
               get
               {
                    return this.generalLedgerEntriesField;
               }
               set
               {
                    this.generalLedgerEntriesField = value;
               }
          }
        
          public SourceDocuments SourceDocuments 
          {
               get
               {
                    return this.sourceDocumentsField;
               }
               set
               {
                    this.sourceDocumentsField = value;
               }
          }
     }

     #endregion SAFT_1_01

}
