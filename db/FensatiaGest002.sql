-- == 014/015/013 (edge): e-fatura sender RenraTor, invoice (GaldeVio) and transport-document (SyriRo) submission ==
-- Company options (every column OpcoesBusinessRules.Get reads; EFaturaAuto = 1 turns automatic submission on).
CREATE TABLE opc_OPCOES (
  AdminAlteraDocs INT, AppConfigura INT, AutenticacaoID INT, CapitalSocial DECIMAL(18,2), CapSocialMoedaID INT,
  CatalogoCodigoAutomatico INT, ChaveVersao INT, ClientePOS INT, CodigoPostal NVARCHAR(200), Data DATETIME,
  DataInicio DATETIME, DocEscondeEscudos INT, DocMostraTratamento INT, DocSemDetalheIVA INT,
  DocumentLineDefaultItem INT, DocumentLineDespesaIVA INT, EFaturaAuto INT, Email NVARCHAR(200),
  EmiteImprimeViceVersa INT, Expedicao INT, Fax NVARCHAR(200), FraseIVAFactura NVARCHAR(200),
  FraseIVAPagamento NVARCHAR(200), HomePage NVARCHAR(200), IDCertificacao INT, IDPOSFormato INT,
  ImprimeSemPrevisualizar INT, IndicativoPais NVARCHAR(200), Localidade NVARCHAR(200), LocalPostal NVARCHAR(200),
  LocalRegisto NVARCHAR(200), LogoFicheiro NVARCHAR(200), Matricula NVARCHAR(200), MeioPagamentoDef INT, MoedaID INT,
  Morada NVARCHAR(200), Movel NVARCHAR(200), NC NVARCHAR(200), NomeComercial NVARCHAR(200), NomeEmp NVARCHAR(200),
  NumDecimas INT, NumPosCli INT, Pais NVARCHAR(200), PapelTimbradoComNC INT, PathFichComuns NVARCHAR(200),
  PathTemplates NVARCHAR(200), PrecoVendaDefeito INT, RefClientes INT, RefComerciais INT, RefFornecdores INT,
  RefFuncionarios INT, RefProdutos INT, ReportComMatricula INT, ReportSemSocial INT, RetencaoActiva INT,
  RetencaoTaxa DOUBLE, ScriptOk INT, SegundaMoedaID INT, Senha NVARCHAR(200), SerieIVAPagamento NVARCHAR(200),
  Telefone NVARCHAR(200), TipoLogo INT, Utilizador NVARCHAR(200), VasilhameActivo INT, VasilhameImprimeAuto INT,
  VasilhameSoMovimentado INT, VATActive TINYINT(1), VendedorAmbulante TINYINT(1));
INSERT INTO opc_OPCOES (NomeEmp, NomeComercial, NC, Morada, Localidade, CodigoPostal, LocalPostal, Pais, Email, Telefone, EFaturaAuto, IDPOSFormato, AutenticacaoID, VATActive)
VALUES ('Empresa Demonstração, Lda', 'Empresa Demonstração', '501 234 560', 'Rua Principal, 1', 'Lisboa', '1000-001', 'Lisboa', 'PT', 'geral@empresa.example', '210000000', 1, 2, 1, 1);
CREATE PROCEDURE spOpcoesGet() SELECT * FROM opc_OPCOES;
CREATE TABLE Opc_POSFormato (IDPOSFormato INT PRIMARY KEY, FormatoNome NVARCHAR(50), FormatoLargura INT, FormatoAltura INT,
  SuportaVasilhame TINYINT(1), SuportaLogo TINYINT(1), Ficheiro NVARCHAR(200), FicheiroComVasilhame NVARCHAR(200), FicheiroVasilhame NVARCHAR(200));
INSERT INTO Opc_POSFormato VALUES (2, 'A4', 210, 297, 0, 1, NULL, NULL, NULL);

-- Credentials and endpoints of the tax authority's services (1 = e-fatura, 2 = transport documents), pointed at
-- stubs/services on this machine. The key files are made in Chaves\ by the test setup, not shipped.
CREATE TABLE EfacturaAutenticacao (AutenticacaoID INT PRIMARY KEY, [user] NVARCHAR(50), password NVARCHAR(50), url NVARCHAR(200),
  ChavePublica NVARCHAR(100), Certificado NVARCHAR(100), PassCertificado NVARCHAR(200));
INSERT INTO EfacturaAutenticacao VALUES
  (1, '501234560/0001', 'senha', 'http://127.0.0.1:18080/fews/faturas', 'ChavePublicaAT.cer', 'TesteWebservices.pfx', 'asegredoa'),
  (2, '501234560/0001', 'senha', 'http://127.0.0.1:18080/sgdtws/documentosTransporte', 'ChavePublicaAT.cer', 'TesteWebservices.pfx', 'asegredoa');

-- Documents: type, customer, header totals and lines (what the submission procedures read).
CREATE TABLE CC_TipoDocumento (CCTipoDocumentoID INT PRIMARY KEY, Descricao NVARCHAR(50), Sigla NVARCHAR(5));
INSERT INTO CC_TipoDocumento VALUES (1, 'Factura', 'FT'), (7, 'Nota de Crédito', 'NC'), (9, 'Factura-Recibo', 'FR'), (20, 'Guia de Transporte', 'GT');
CREATE TABLE Cliente (ClienteID INT AUTO_INCREMENT PRIMARY KEY, Nome NVARCHAR(100), NC NVARCHAR(20), Pais CHAR(2) DEFAULT 'PT',
  Morada NVARCHAR(200), Localidade NVARCHAR(100), CodigoPostal NVARCHAR(20));
CREATE TABLE Doc_Documento (DocumentoID INT AUTO_INCREMENT PRIMARY KEY, TipoDocumentoID INT, Serie NVARCHAR(20), NumeroDocumento INT,
  DataEmissao DATETIME, ClienteID INT, EstadoID INT DEFAULT 0, Anulado TINYINT(1) DEFAULT 0, TotalLiquido DECIMAL(18,2),
  TotalIVA DECIMAL(18,2), TotalEUR DECIMAL(18,2), ATDocCodeID NVARCHAR(200), MoedaId INT, CambioEur DECIMAL(18,6),
  DataInicioTransporte DATETIME, Matricula NVARCHAR(20), MoradaCarga NVARCHAR(200), LocalidadeCarga NVARCHAR(100), CodigoPostalCarga NVARCHAR(20));
CREATE TABLE Doc_DocumentoLinha (DocumentoLinhaID INT AUTO_INCREMENT PRIMARY KEY, DocumentoID INT, Descricao NVARCHAR(200),
  Quantidade DOUBLE, Unidade NVARCHAR(10), PrecoUnitario DECIMAL(18,4), Valor DECIMAL(18,2), TaxaIVA DOUBLE, MotivoIsencao NVARCHAR(100));

-- Submissions, messages and the procedures of the sender.
CREATE TABLE doc_documentoSubmissao (DocumentoSubmissaoID INT AUTO_INCREMENT PRIMARY KEY, DocumentoID INT, EstadoID INT, DataEmissao DATETIME,
  ReturnCode NVARCHAR(20), Description NVARCHAR(4000), DataSubmissao DATETIME, MachineName NVARCHAR(100), Operacao INT);
CREATE TABLE EfacturaMensagem (EfacturaMensagemID INT AUTO_INCREMENT PRIMARY KEY, DocumentoID INT, Mensagem NVARCHAR(4000), Codigo NVARCHAR(20),
  Maquina NVARCHAR(100), Data DATETIME);
CREATE TABLE doc_DocumentoATGT (DocumentoATGTID INT AUTO_INCREMENT PRIMARY KEY, DocumentoID INT, DataEmissao DATETIME, DataSubmissao DATETIME,
  ReturnCode NVARCHAR(20), Description NVARCHAR(4000), ATDocCodeID NVARCHAR(200), DocumentStatus NVARCHAR(5));

-- The next invoice not yet accepted (no submission with ReturnCode 0), oldest first.
CREATE PROCEDURE spDoc_DocumentoASubmeter(machineName NVARCHAR(100))
  SELECT d.DocumentoID FROM Doc_Documento d JOIN CC_TipoDocumento t ON t.CCTipoDocumentoID = d.TipoDocumentoID
  WHERE t.Sigla IN ('FT', 'FS', 'FR', 'NC', 'ND') AND d.NumeroDocumento > 0
    AND NOT EXISTS (SELECT 1 FROM doc_documentoSubmissao s WHERE s.DocumentoID = d.DocumentoID AND s.ReturnCode = '0')
  ORDER BY d.DocumentoID LIMIT 1;
CREATE PROCEDURE spDoc_DocumentoGetDocumento(DocumentoId INT)
  SELECT REPLACE(o.NC, ' ', '') AS NIFEmitente, CONCAT(t.Sigla, ' ', d.Serie, '/', d.NumeroDocumento) AS InvoiceNo, d.DataEmissao AS InvoiceDate,
    t.Sigla AS InvoiceType, c.NC AS NIFAdquirente, IFNULL(c.Pais, 'PT') AS TaxIDCountry, d.TotalIVA AS TaxPayable, d.TotalLiquido AS NetTotal,
    d.TotalEUR AS GrossTotal, CAST(CASE WHEN t.Sigla = 'NC' THEN 0 ELSE d.TotalEUR END AS DECIMAL(18,2)) AS TotalCredit,
    CAST(CASE WHEN t.Sigla = 'NC' THEN d.TotalEUR ELSE 0 END AS DECIMAL(18,2)) AS TotalDebit, CASE WHEN d.Anulado = 1 THEN 'A' ELSE 'N' END AS InvoiceStatus
  FROM Doc_Documento d JOIN CC_TipoDocumento t ON t.CCTipoDocumentoID = d.TipoDocumentoID LEFT JOIN Cliente c ON c.ClienteID = d.ClienteID
  CROSS JOIN (SELECT NC FROM opc_OPCOES LIMIT 1) o WHERE d.DocumentoID = DocumentoId;
CREATE PROCEDURE spDoc_DocumentoGetLinhas(DocumentoId INT)
  SELECT l.MotivoIsencao AS TaxExemptionReason, l.Descricao AS AmountItemName, l.Valor AS AmountItemValue, 'IVA' AS TaxType,
    'PT' AS TaxCountryRegion, l.TaxaIVA AS TaxItemValue
  FROM Doc_DocumentoLinha l WHERE l.DocumentoID = DocumentoId ORDER BY l.DocumentoLinhaID;
CREATE PROCEDURE spDoc_DocumentoSubmissaoInsert(DocumentoID INT, EstadoID INT, DataEmissao DATETIME, ReturnCode NVARCHAR(20),
  Description NVARCHAR(4000), DataSubmissao DATETIME, machineName NVARCHAR(100), operacao INT)
  INSERT INTO doc_documentoSubmissao (DocumentoID, EstadoID, DataEmissao, ReturnCode, Description, DataSubmissao, MachineName, Operacao)
  VALUES (DocumentoID, EstadoID, DataEmissao, ReturnCode, Description, DataSubmissao, machineName, operacao);
CREATE PROCEDURE spEfacturaMensagemInsert(Mensagem NVARCHAR(4000), codigo NVARCHAR(20), maquina NVARCHAR(100), DocumentoID INT)
  INSERT INTO EfacturaMensagem (DocumentoID, Mensagem, Codigo, Maquina, Data) VALUES (DocumentoID, Mensagem, codigo, maquina, NOW());
CREATE PROCEDURE spEfaturaAutenticacaoUpdate(user NVARCHAR(50), pass NVARCHAR(50))
  UPDATE EfacturaAutenticacao a SET a.[user] = user, a.password = pass WHERE a.AutenticacaoID = 1;

-- Transport documents (SyriRo): the document, its lines, and the answer of the service.
CREATE PROCEDURE spDoc_GetMovementDocument(DocumentoId INT)
  SELECT d.DocumentoID, REPLACE(o.NC, ' ', '') AS NIFEmitente, o.NomeEmp AS CompanyName, o.Morada AS AddressDetail, o.Localidade AS City,
    o.CodigoPostal AS PostalCode, IFNULL(o.Pais, 'PT') AS Country, CONCAT(t.Sigla, ' ', d.Serie, '/', d.NumeroDocumento) AS DocumentNumber,
    d.ATDocCodeID, CASE WHEN d.Anulado = 1 THEN 'A' ELSE 'N' END AS MovementStatus, d.DataEmissao AS MovementDate, t.Sigla AS MovementType,
    c.NC AS CustomerTaxID, NULL AS SupplierTaxID, c.Nome AS CustomerName, c.Morada AS CustomerAddress_AddressDetail,
    c.Localidade AS CustomerAddress_City, c.CodigoPostal AS CustomerAddress_PostalCode, c.Pais AS CustomerAddress_Country,
    c.Morada AS AddressTo_AddressDetail, c.Localidade AS AddressTo_City, c.CodigoPostal AS AddressTo_PostalCode, c.Pais AS AddressTo_Country,
    IFNULL(d.MoradaCarga, o.Morada) AS AddressFrom_AddressDetail, IFNULL(d.LocalidadeCarga, o.Localidade) AS AddressFrom_City,
    IFNULL(d.CodigoPostalCarga, o.CodigoPostal) AS AddressFrom_PostalCode, IFNULL(o.Pais, 'PT') AS AddressFrom_Country,
    IFNULL(d.DataInicioTransporte, d.DataEmissao) AS MovementStartTime, NULL AS MovementEndTime, d.Matricula AS VehicleID
  FROM Doc_Documento d JOIN CC_TipoDocumento t ON t.CCTipoDocumentoID = d.TipoDocumentoID LEFT JOIN Cliente c ON c.ClienteID = d.ClienteID
  CROSS JOIN (SELECT * FROM opc_OPCOES LIMIT 1) o WHERE d.DocumentoID = DocumentoId;
CREATE PROCEDURE spDoc_GetMovementDocumentLines(DocumentoId INT)
  SELECT l.DocumentoID, l.DocumentoLinhaID, l.Descricao AS ProductDescription, l.Quantidade AS Quantity, IFNULL(l.Unidade, 'UN') AS UnitOfMeasure,
    l.PrecoUnitario AS UnitPrice, d.DataEmissao AS OrderDate
  FROM Doc_DocumentoLinha l JOIN Doc_Documento d ON d.DocumentoID = l.DocumentoID WHERE l.DocumentoID = DocumentoId ORDER BY l.DocumentoLinhaID;
CREATE PROCEDURE spDoc_DocumentoATGTInsert(DocumentoID INT, DataEmissao DATETIME, DataSubmissao DATETIME, ReturnCode NVARCHAR(20),
  Description NVARCHAR(4000), ATDocCodeID NVARCHAR(200), DocumentStatus NVARCHAR(5))
  INSERT INTO doc_DocumentoATGT (DocumentoID, DataEmissao, DataSubmissao, ReturnCode, Description, ATDocCodeID, DocumentStatus)
  VALUES (DocumentoID, DataEmissao, DataSubmissao, ReturnCode, Description, ATDocCodeID, DocumentStatus);
CREATE PROCEDURE spDoc_UpdateATDocCode(DocumentoId INT, ATDocCodeID NVARCHAR(200))
  UPDATE Doc_Documento d SET d.ATDocCodeID = ATDocCodeID WHERE d.DocumentoID = DocumentoId;

-- == 010 (rules): document lines that DocumentoLinhaBusinessRules inserts (007's stock update) ==
-- The columns the insert writes besides edge's; the euro price, VAT rate and exemption reason go into edge's
-- PrecoUnitario, TaxaIVA and MotivoIsencao, and Valor is the line's net value.
ALTER TABLE Doc_DocumentoLinha ADD COLUMN (NumeroLinha INT, ProdID INT, Referencia NVARCHAR(50), UnidadeID INT, Panterior DOUBLE,
  MoedaId INT, PrVendaMoeda DECIMAL(18,4), CambioEur DECIMAL(18,6), Desconto DOUBLE, IvaID INT, IvaIncluido INT, Caixas DOUBLE,
  DocumentoAnteriorID INT, LinhaAnteriorID INT, ProdVasilhameID INT, ProdVasReferencia NVARCHAR(50), ProdVasilhameNome NVARCHAR(100),
  Composto TINYINT(1), LoteID INT, DossierID INT, KLRegistoID INT, ItemLegal NVARCHAR(100), CodigoIsencaoIVA NVARCHAR(10),
  Credito TINYINT(1), RetencaoId INT, RetencaoActiva INT, RetencaoTaxa DOUBLE, MatterInternalReference NVARCHAR(100),
  AmountSecondCurrency DECIMAL(18,4));
CREATE PROCEDURE spDocumentoLinhaInsert(DocumentoID INT, NumeroLinha INT, ProdID INT, Referencia NVARCHAR(50), Descricao NVARCHAR(200),
  UnidadeID INT, Quantidade DOUBLE, Panterior DOUBLE, MoedaId INT, PrVendaMoeda DECIMAL(18,4), CambioEur DECIMAL(18,6),
  PrVendaEur DECIMAL(18,4), Desconto DOUBLE, IvaTaxa DOUBLE, IvaIncluido INT, Caixas DOUBLE, IvaID INT, DocumentoAnteriorID INT,
  LinhaAnteriorID INT, ProdVasilhameID INT, ProdVasReferencia NVARCHAR(50), ProdVasilhameNome NVARCHAR(100), Composto TINYINT(1),
  loteID INT, DossierID INT, KLRegistoID INT, ItemLegal NVARCHAR(100), IVAMotivoIsencao NVARCHAR(200), CodigoIsencaoIVA NVARCHAR(10),
  Credito TINYINT(1), RetencaoId INT, RetencaoActiva INT, RetencaoTaxa DOUBLE, MatterInternalReference NVARCHAR(100),
  AmountSecondCurrency DECIMAL(18,4))
  INSERT INTO Doc_DocumentoLinha (DocumentoID, NumeroLinha, ProdID, Referencia, Descricao, UnidadeID, Quantidade, Panterior, MoedaId,
    PrVendaMoeda, CambioEur, PrecoUnitario, Desconto, TaxaIVA, IvaIncluido, Caixas, IvaID, DocumentoAnteriorID, LinhaAnteriorID,
    ProdVasilhameID, ProdVasReferencia, ProdVasilhameNome, Composto, LoteID, DossierID, KLRegistoID, ItemLegal, MotivoIsencao,
    CodigoIsencaoIVA, Credito, RetencaoId, RetencaoActiva, RetencaoTaxa, MatterInternalReference, AmountSecondCurrency, Valor)
  VALUES (DocumentoID, NumeroLinha, ProdID, Referencia, Descricao, UnidadeID, Quantidade, Panterior, MoedaId, PrVendaMoeda, CambioEur,
    PrVendaEur, Desconto, IvaTaxa, IvaIncluido, Caixas, IvaID, DocumentoAnteriorID, LinhaAnteriorID, ProdVasilhameID, ProdVasReferencia,
    ProdVasilhameNome, Composto, loteID, DossierID, KLRegistoID, ItemLegal, IVAMotivoIsencao, CodigoIsencaoIVA, Credito, RetencaoId,
    RetencaoActiva, RetencaoTaxa, MatterInternalReference, AmountSecondCurrency, ROUND(Quantidade * PrVendaEur * (1 - Desconto / 100), 2));
