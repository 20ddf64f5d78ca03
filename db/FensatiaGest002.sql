-- == 014/015/013: e-fatura sender RenraTor, invoice (GaldeVio) and transport-document (SyriRo) submission ==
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

-- == 010: document lines that DocumentoLinhaBusinessRules inserts (007's stock update) ==
-- The columns the insert writes besides the 014/013 section's; the euro price, VAT rate and exemption reason go into
-- that section's PrecoUnitario, TaxaIVA and MotivoIsencao, and Valor is the line's net value.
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
-- == 007 stock jobs: transport-document result import, stock file, permanent inventory ==
-- Products, their units and suppliers. CategoriaID 1-5 is the stock-file category M, P, A, S, T (the order of 007's
-- category lists); a product without one is listed with an empty category, which the stock export refuses.
CREATE TABLE Pro_Unidade (UnidadeID INT AUTO_INCREMENT PRIMARY KEY, Sigla NVARCHAR(10), Descricao NVARCHAR(50));
CREATE TABLE Pro_Produto (ProdutoID INT AUTO_INCREMENT PRIMARY KEY, Referencia NVARCHAR(50), Descricao NVARCHAR(200),
  CodigoBarras NVARCHAR(50), UnidadeID INT, CategoriaID INT, Composto TINYINT(1) NOT NULL DEFAULT 0, Grupo NVARCHAR(50),
  Familia NVARCHAR(50), SubFamilia NVARCHAR(50));
CREATE TABLE Fornecedor (FornecedorID INT AUTO_INCREMENT PRIMARY KEY, Nome NVARCHAR(100), NC NVARCHAR(20));
-- Average cost (and counted stock) recorded for a product at a date by the permanent inventory.
CREATE TABLE Pro_ProdutoInventario (ProdutoInventarioID INT AUTO_INCREMENT PRIMARY KEY, ProdutoID INT, Data DATETIME,
  Existencias DECIMAL(18,3), PrecoMedio DECIMAL(18,4));
-- Stock: the sign a document type gives the quantities of its issued lines (1 in, -1 out, 0 none). The transport
-- documents carry the ids 007's result import maps their "GT 1"/"GR 1"/"GC 1"/"GD 1" prefixes to; 38 is the
-- supplier's stock update that the permanent inventory issues.
ALTER TABLE CC_TipoDocumento ADD COLUMN Stock INT NOT NULL DEFAULT 0;
UPDATE CC_TipoDocumento SET Stock = CASE Sigla WHEN 'NC' THEN 1 WHEN 'FT' THEN -1 WHEN 'FR' THEN -1 ELSE 0 END;
INSERT INTO CC_TipoDocumento (CCTipoDocumentoID, Descricao, Sigla, Stock) VALUES (6, 'Guia de Transporte', 'GT', 0),
  (8, 'Guia de Remessa', 'GR', 0), (13, 'Guia de Consignação', 'GC', 0), (14, 'Guia de Devolução', 'GD', 0),
  (38, 'Actualização de Stock', 'AS', 1);
ALTER TABLE Doc_Documento ADD COLUMN FornecedorID INT;
-- The tax authority's answer per transport document (code, or the error it gave), as the result import records it.
ALTER TABLE doc_DocumentoATGT ADD COLUMN (TipoDocumentoID INT, NumeroDocumento NVARCHAR(20), ClienteID NVARCHAR(30),
  FornecedorID NVARCHAR(30));

-- Stock at the end of the inventory day: the signed quantities of the issued (numbered, not cancelled) documents up
-- to then; last purchase price; average cost recorded before the year and up to the date (else the last price).
CREATE PROCEDURE spProdutoGetInventario(DataInventario DATETIME)
  SELECT c.*, CAST(c.ClosingStockQuantity * c.AveragePriceAccrual AS DECIMAL(18,2)) AS GlobalValue FROM (
    SELECT b.*, IFNULL((SELECT i.PrecoMedio FROM Pro_ProdutoInventario i WHERE i.ProdutoID = b.ProductCode
      AND i.Data < DATE(DataInventario) + INTERVAL 1 DAY ORDER BY i.Data DESC, i.ProdutoInventarioID DESC LIMIT 1), b.AveragePriceLastYear) AS AveragePriceAccrual
    FROM (SELECT a.*, IFNULL((SELECT i.PrecoMedio FROM Pro_ProdutoInventario i WHERE i.ProdutoID = a.ProductCode
      AND i.Data < MAKEDATE(YEAR(DataInventario), 1) ORDER BY i.Data DESC, i.ProdutoInventarioID DESC LIMIT 1), a.LastPrice) AS AveragePriceLastYear
    FROM (SELECT IFNULL(ELT(p.CategoriaID, 'M', 'P', 'A', 'S', 'T'), '') AS ProductCategory, p.ProdutoID AS ProductCode,
      p.Descricao AS ProductDescription, IFNULL(NULLIF(p.CodigoBarras, ''), p.ProdutoID) AS ProductNumberCode,
      CAST(IFNULL((SELECT SUM(l.Quantidade * t.Stock) FROM Doc_DocumentoLinha l JOIN Doc_Documento d ON d.DocumentoID = l.DocumentoID
        JOIN CC_TipoDocumento t ON t.CCTipoDocumentoID = d.TipoDocumentoID WHERE l.ProdID = p.ProdutoID AND d.NumeroDocumento > 0
        AND d.Anulado = 0 AND d.DataEmissao < DATE(DataInventario) + INTERVAL 1 DAY), 0) AS DECIMAL(18,3)) AS ClosingStockQuantity,
      IFNULL(u.Sigla, '') AS UnitOfMeasure, CASE WHEN p.Composto = 1 THEN 'Composto' ELSE 'Simples' END AS Tipo,
      IFNULL(p.Grupo, '') AS Grupo, IFNULL(p.Familia, '') AS Familia, IFNULL(p.SubFamilia, '') AS SubFamilia,
      IFNULL(p.Referencia, '') AS ProductReference, p.UnidadeID, IFNULL((SELECT l.PrecoUnitario FROM Doc_DocumentoLinha l
        JOIN Doc_Documento d ON d.DocumentoID = l.DocumentoID WHERE l.ProdID = p.ProdutoID AND d.FornecedorID IS NOT NULL
        AND d.NumeroDocumento > 0 AND d.Anulado = 0 AND l.PrecoUnitario > 0 AND d.DataEmissao < DATE(DataInventario) + INTERVAL 1 DAY
        ORDER BY d.DataEmissao DESC, l.DocumentoLinhaID DESC LIMIT 1), 0) AS LastPrice
    FROM Pro_Produto p LEFT JOIN Pro_Unidade u ON u.UnidadeID = p.UnidadeID) a) b) c
  ORDER BY c.ProductCode;
CREATE PROCEDURE spProdutoUpdateCategoria(IDProductCategory INT, ProdutoIDinClause NVARCHAR(4000))
  UPDATE Pro_Produto p SET p.CategoriaID = IDProductCategory WHERE LOCATE(CONCAT(';', p.ProdutoID, ';'), ProdutoIDinClause) > 0;
CREATE PROCEDURE spProductInventoryInsert(ProdutoID INT, Existencias DECIMAL(18,3), PrecoMedio DECIMAL(18,4), Data DATETIME)
  INSERT INTO Pro_ProdutoInventario (ProdutoID, Data, Existencias, PrecoMedio) VALUES (ProdutoID, Data, Existencias, PrecoMedio);
CREATE PROCEDURE spFornecedorGetAll() SELECT f.FornecedorID, f.Nome, f.NC FROM Fornecedor f ORDER BY f.Nome;
DELIMITER //
-- A blank supplier document (not yet numbered); answers its id.
CREATE PROCEDURE dt_CriaDocumentoFornecedor(TDoc INT, CliID INT, IDCompany INT, AcronymBilling NVARCHAR(20), UtilizadorID INT, ApplicationID INT)
BEGIN
  INSERT INTO Doc_Documento (TipoDocumentoID, FornecedorID, DataEmissao, Serie, MoedaId, CambioEur) VALUES (TDoc, CliID, NOW(), '1', 2, 1);
  SELECT CAST(LAST_INSERT_ID() AS INT) AS DocumentoID;
END //
-- Issues a document: the next number of its type, and its totals from its lines.
CREATE PROCEDURE spPOSDocumentoEmite(DocumentoID INT)
BEGIN
  DECLARE numero INT;
  SET numero = (SELECT IFNULL(MAX(n.NumeroDocumento), 0) + 1 FROM Doc_Documento n
    WHERE n.TipoDocumentoID = (SELECT d.TipoDocumentoID FROM Doc_Documento d WHERE d.DocumentoID = DocumentoID));
  UPDATE Doc_Documento d SET d.NumeroDocumento = numero,
    d.TotalLiquido = IFNULL((SELECT SUM(l.Valor) FROM Doc_DocumentoLinha l WHERE l.DocumentoID = DocumentoID), 0), d.TotalEUR = d.TotalLiquido
  WHERE d.DocumentoID = DocumentoID AND IFNULL(d.NumeroDocumento, 0) = 0;
END //
-- Records the answer to one submitted transport document (found by type and number); an accepted one (ReturnCode 0)
-- gets its code. DataEmissao comes as the program writes it, invariant text "MM/dd/yyyy HH:mm:ss".
CREATE PROCEDURE spDocumentoSAFT_ATGTInsert(TipoDocumentoID INT, DataEmissao NVARCHAR(30), NumeroDocumento NVARCHAR(20),
  ClienteID NVARCHAR(30), FornecedorID NVARCHAR(30), ReturnCode INT, Description NVARCHAR(4000), ATDocCodeID NVARCHAR(200), DocumentStatus NVARCHAR(5))
BEGIN
  DECLARE id INT;
  SET id = (SELECT d.DocumentoID FROM Doc_Documento d WHERE d.TipoDocumentoID = TipoDocumentoID AND d.NumeroDocumento = NumeroDocumento LIMIT 1);
  INSERT INTO doc_DocumentoATGT (DocumentoID, TipoDocumentoID, NumeroDocumento, ClienteID, FornecedorID, DataEmissao, DataSubmissao,
    ReturnCode, Description, ATDocCodeID, DocumentStatus)
  VALUES (id, TipoDocumentoID, NumeroDocumento, ClienteID, FornecedorID, STR_TO_DATE(DataEmissao, '%m/%d/%Y %H:%i:%s'), NOW(),
    ReturnCode, Description, ATDocCodeID, DocumentStatus);
  IF ReturnCode = 0 THEN UPDATE Doc_Documento d SET d.ATDocCodeID = ATDocCodeID WHERE d.DocumentoID = id; END IF;
END //
DELIMITER ;
-- A few products, a supplier and its issued stock update, for the inventory list of the README run.
INSERT INTO Pro_Unidade (Sigla, Descricao) VALUES ('UN', 'Unidade'), ('KG', 'Quilograma');
INSERT INTO Pro_Produto (Referencia, Descricao, CodigoBarras, UnidadeID, CategoriaID, Grupo, Familia) VALUES
  ('CAN-01', 'Caneta azul', '5601234567890', 1, 1, 'Escritório', 'Escrita'), ('PAP-A4', 'Papel A4 (resma)', NULL, 1, 1, 'Escritório', 'Papel'),
  ('CAFE-1', 'Café em grão', NULL, 2, 1, 'Bar', 'Café');
INSERT INTO Fornecedor (Nome, NC) VALUES ('Fornecedor Geral, Lda', '502 345 678');
INSERT INTO Doc_Documento (TipoDocumentoID, Serie, NumeroDocumento, DataEmissao, FornecedorID, MoedaId, CambioEur, TotalLiquido, TotalEUR)
  VALUES (38, '1', 1, '2024-01-02', 1, 2, 1, 342.00, 342.00);
SET @doc = LAST_INSERT_ID();
INSERT INTO Doc_DocumentoLinha (DocumentoID, NumeroLinha, ProdID, Referencia, Descricao, UnidadeID, Quantidade, PrecoUnitario, Valor) VALUES
  (@doc, 1, 1, 'CAN-01', 'Caneta azul', 1, 100, 0.40, 40.00), (@doc, 2, 2, 'PAP-A4', 'Papel A4 (resma)', 1, 50, 3.20, 160.00),
  (@doc, 3, 3, 'CAFE-1', 'Café em grão', 2, 10, 14.20, 142.00);

-- == 007 SAF-T export: SAF-T PT export (Integral/Periodic files 1.01, 1.02, 1.03 and transport documents) ==
-- What the task files 007_OBROTRASAFTPT/Config/SAFT-PTConfig*.xml read: VAT rates beside the customers, documents
-- (014/013 section), products and suppliers (007 stock jobs), and one view per SAF-T section with the columns its
-- BuildXML<Section> reads (the config SQL only filters them by period). Product codes are ProdutoID, as in 007's
-- stock file. Document kinds go by CC_TipoDocumento.Sigla: FT/FS/FR/VD/ND/NC sales invoices, GT/GR/GA/GC/GD transport
-- documents, OR/PF/… working documents, RC/RG receipts. A line's DocumentoAnteriorID (010 document lines) names the
-- document it comes from: the order of a sale or a transport, the invoice a credit note corrects or a receipt pays.
CREATE TABLE Iva (IvaID INT PRIMARY KEY, Sigla NVARCHAR(5), Iva DECIMAL(5,2), Descricao NVARCHAR(100));
ALTER TABLE Doc_Documento ADD COLUMN Hash NVARCHAR(200);
INSERT INTO CC_TipoDocumento (CCTipoDocumentoID, Descricao, Sigla) VALUES (2, 'Recibo', 'RC'), (30, 'Orçamento', 'OR');
INSERT INTO Iva VALUES (1, 'NOR', 23, 'Taxa normal'), (2, 'INT', 13, 'Taxa intermédia'), (3, 'RED', 6, 'Taxa reduzida'), (4, 'ISE', 0, 'Isento');

CREATE VIEW SAFT_Header AS SELECT REPLACE(o.NC, ' ', '') AS CompanyID, REPLACE(o.NC, ' ', '') AS TaxRegistrationNumber,
  'F' AS TaxAccountingBasis, o.NomeEmp AS CompanyName, o.Morada AS AddressDetail, o.Localidade AS City, o.CodigoPostal AS PostalCode,
  IFNULL(o.Pais, 'PT') AS Country, 'EUR' AS CurrencyCode, o.Email, o.Fax, o.Telefone AS Telephone, o.HomePage AS WebSite,
  'Global' AS TaxEntity, '500000000' AS ProductCompanyTaxID, IFNULL(o.IDCertificacao, 0) AS SoftwareCertificateNumber,
  'OBROTRA SAFT-PT/FENSATIA RT' AS ProductID, '1.0' AS ProductVersion FROM opc_OPCOES o;
CREATE VIEW SAFT_Customers AS SELECT c.ClienteID AS CustomerID, 'Desconhecido' AS AccountID,
  IFNULL(NULLIF(REPLACE(c.NC, ' ', ''), ''), '999999990') AS CustomerTaxID, c.Nome AS CompanyName, NULL AS Contact,
  IFNULL(c.Morada, 'Desconhecido') AS AddressDetail, IFNULL(c.Localidade, 'Desconhecido') AS City,
  IFNULL(c.CodigoPostal, 'Desconhecido') AS PostalCode, IFNULL(c.Pais, 'PT') AS Country, NULL AS ShipToAddressAddressDetail,
  NULL AS ShipToAddressCity, NULL AS ShipToAddressPostalCode, NULL AS ShipToAddressCountry, NULL AS Email, NULL AS Fax,
  NULL AS Telephone, NULL AS WebSite, 0 AS SelfBillingIndicator FROM Cliente c;
CREATE VIEW SAFT_Suppliers AS SELECT f.FornecedorID AS SupplierID, 'Desconhecido' AS AccountID,
  IFNULL(NULLIF(REPLACE(f.NC, ' ', ''), ''), '999999990') AS SupplierTaxID, f.Nome AS CompanyName, NULL AS Contact,
  'Desconhecido' AS AddressDetail, 'Desconhecido' AS City, 'Desconhecido' AS PostalCode, 'PT' AS Country, NULL AS ShipToAddressAddressDetail,
  NULL AS ShipToAddressCity, NULL AS ShipToAddressPostalCode, NULL AS ShipToAddressCountry, NULL AS Email, NULL AS Fax,
  NULL AS Telephone, NULL AS WebSite, 0 AS SelfBillingIndicator FROM Fornecedor f;
CREATE VIEW SAFT_Product AS SELECT 'P' AS ProductType, p.ProdutoID AS ProductCode, p.Grupo AS ProductGroup, p.Descricao AS ProductDescription,
  IFNULL(NULLIF(p.CodigoBarras, ''), p.ProdutoID) AS ProductNumberCode FROM Pro_Produto p;
CREATE VIEW SAFT_Tax AS SELECT 'IVA' AS TaxType, 'PT' AS TaxCountryRegion, i.Sigla AS TaxCode, i.Descricao AS TaxDescription,
  i.Iva AS TaxPercentage, 'TaxPercentage' AS TaxItemName FROM Iva i;

-- Every document with the columns the four source-document builders share (DocDate filters the period).
CREATE VIEW SAFT_Documents AS SELECT d.DocumentoID AS DocumentoId, t.Sigla, DATE(d.DataEmissao) AS DocDate,
  CONCAT(t.Sigla, ' ', d.Serie, '/', d.NumeroDocumento) AS DocumentNumber, CASE WHEN d.Anulado = 1 THEN 'A' ELSE 'N' END AS Status,
  d.DataEmissao AS StatusDate, NULL AS Reason, 'Admin' AS "DocumentStatus.SourceID", 'P' AS SourceBilling, IFNULL(d.Hash, '0') AS Hash,
  '1' AS HashControl, MONTH(d.DataEmissao) AS Period, 0 AS SelfBillingIndicator, 0 AS CashVATSchemeIndicator,
  0 AS ThirdPartiesBillingIndicator, 'Admin' AS SourceID, NULL AS EACCode, d.DataEmissao AS SystemEntryDate, NULL AS TransactionID,
  d.ClienteID AS CustomerID, d.FornecedorID AS SupplierID, NULL AS MovementComments, NULL AS "ShipTo.DeliveryDate",
  IFNULL(c.Morada, 'Desconhecido') AS "ShipTo.AddressDetail", IFNULL(c.Localidade, 'Desconhecido') AS "ShipTo.City",
  IFNULL(c.CodigoPostal, 'Desconhecido') AS "ShipTo.PostalCode", IFNULL(c.Pais, 'PT') AS "ShipTo.Country", NULL AS "ShipFrom.DeliveryDate",
  NULL AS "ShipFrom.DeliveryID", IFNULL(d.MoradaCarga, o.Morada) AS "ShipFrom.AddressDetail", IFNULL(d.LocalidadeCarga, o.Localidade) AS "ShipFrom.City",
  IFNULL(d.CodigoPostalCarga, o.CodigoPostal) AS "ShipFrom.PostalCode", IFNULL(o.Pais, 'PT') AS "ShipFrom.Country", NULL AS MovementEndTime,
  CASE WHEN t.Sigla LIKE 'G_' THEN IFNULL(d.DataInicioTransporte, d.DataEmissao) END AS MovementStartTime, d.ATDocCodeID, d.TotalIVA AS TaxPayable, d.TotalLiquido AS NetTotal,
  d.TotalEUR AS GrossTotal, 'EUR' AS CurrencyCode, d.TotalEUR AS CurrencyAmount, 1 AS ExchangeRate, 0 AS SettlementAmount,
  '' AS SettlementDiscount, 0 AS WithholdingTaxAmount, 'IRS' AS WithholdingTaxType, '' AS WithholdingTaxDescription,
  CASE WHEN d.Anulado = 1 OR t.Sigla = 'NC' THEN 0 ELSE d.TotalLiquido END AS TotalCredit,
  CASE WHEN d.Anulado = 0 AND t.Sigla = 'NC' THEN d.TotalLiquido ELSE 0 END AS TotalDebit
  FROM Doc_Documento d JOIN CC_TipoDocumento t ON t.CCTipoDocumentoID = d.TipoDocumentoID LEFT JOIN Cliente c ON c.ClienteID = d.ClienteID
  CROSS JOIN (SELECT * FROM opc_OPCOES LIMIT 1) o;
CREATE VIEW SAFT_SalesInvoices AS SELECT DocumentNumber AS InvoiceNo, Status AS InvoiceStatus, StatusDate AS InvoiceStatusDate,
  DocDate AS InvoiceDate, Sigla AS InvoiceType, d.* FROM SAFT_Documents d WHERE Sigla IN ('FT', 'FS', 'FR', 'VD', 'ND', 'NC');
CREATE VIEW SAFT_MovementOfGoods AS SELECT Status AS MovementStatus, StatusDate AS MovementStatusDate, DocDate AS MovementDate,
  Sigla AS MovementType, d.* FROM SAFT_Documents d WHERE Sigla IN ('GT', 'GR', 'GA', 'GC', 'GD');
CREATE VIEW SAFT_WorkingDocuments AS SELECT CASE Status WHEN 'N' THEN 'N' ELSE 'A' END AS WorkStatus, StatusDate AS WorkStatusDate,
  DocDate AS WorkDate, Sigla AS WorkType, d.* FROM SAFT_Documents d WHERE Sigla IN ('OR', 'PF', 'CM', 'FC', 'FO', 'NE', 'OU', 'DC');
CREATE VIEW SAFT_Payments AS SELECT DocumentNumber AS PaymentRefNo, DocDate AS TransactionDate, 'RG' AS PaymentType,
  DocumentNumber AS SystemID, Status AS PaymentStatus, StatusDate AS PaymentStatusDate, 'P' AS SourcePayment, d.* FROM SAFT_Documents d
  WHERE Sigla IN ('RC', 'RG');
-- Lines of every document; OriginatingON/OrderDate are the document the line comes from (for receipts: the invoice paid).
CREATE VIEW SAFT_Lines AS SELECT l.DocumentoID AS DocumentoId, l.DocumentoLinhaID, t.Sigla, DATE(d.DataEmissao) AS DocDate,
  IFNULL(l.NumeroLinha, l.DocumentoLinhaID) AS LineNumber, IFNULL(p.ProdutoID, '') AS ProductCode, IFNULL(p.Descricao, l.Descricao) AS ProductDescription,
  l.Quantidade AS Quantity, COALESCE(u.Sigla, l.Unidade, 'UN') AS UnitOfMeasure, l.PrecoUnitario AS UnitPrice, DATE(d.DataEmissao) AS TaxPointDate,
  l.Descricao AS Description, CASE WHEN t.Sigla = 'NC' THEN 'DebitAmount' ELSE 'CreditAmount' END AS AmountItemName, l.Valor AS AmountItemValue,
  'IVA' AS TaxType, IFNULL(i.Sigla, 'NOR') AS TaxCode, 'PT' AS TaxCountryRegion, l.TaxaIVA AS TaxItemValue, 'TaxPercentage' AS TaxItemName,
  l.MotivoIsencao AS TaxExemptionReason, 0 AS SettlementAmount, ta.Sigla AS SiglaAnterior,
  CONCAT(ta.Sigla, ' ', a.Serie, '/', a.NumeroDocumento) AS OriginatingON, DATE(a.DataEmissao) AS OrderDate
  FROM Doc_DocumentoLinha l JOIN Doc_Documento d ON d.DocumentoID = l.DocumentoID JOIN CC_TipoDocumento t ON t.CCTipoDocumentoID = d.TipoDocumentoID
  LEFT JOIN Pro_Produto p ON p.ProdutoID = l.ProdID LEFT JOIN Pro_Unidade u ON u.UnidadeID = IFNULL(l.UnidadeID, p.UnidadeID)
  LEFT JOIN Iva i ON i.Iva = l.TaxaIVA
  LEFT JOIN Doc_Documento a ON a.DocumentoID = l.DocumentoAnteriorID LEFT JOIN CC_TipoDocumento ta ON ta.CCTipoDocumentoID = a.TipoDocumentoID;

-- Three customers and documents of series A (transport documents: series 1 of type 6 GT, as the result import
-- reads them back) on the 007 stock jobs' products, one period per SAF-T version the wizard picks by start date:
-- 2012 (1.01), January–June 2013 (1.01 of 2013), July–September 2013 (1.02), from October 2013 (1.03). Their sales
-- take 20 CAN-01, 7 PAP-A4 and 2 CAFE-1 out of stock (before the permanent inventory's 2024 stock update).
INSERT INTO Cliente (ClienteID, Nome, NC, Pais, Morada, Localidade, CodigoPostal) VALUES
  (700, 'Consumidor final', '999999990', 'PT', NULL, NULL, NULL),
  (701, 'Papelaria Central, Lda', '500100209', 'PT', 'Av. da Liberdade, 10', 'Lisboa', '1250-001'),
  (702, 'Livraria do Norte, SA', '500300402', 'PT', 'Rua de Santa Catarina, 20', 'Porto', '4000-001');
INSERT INTO Doc_Documento (DocumentoID, TipoDocumentoID, Serie, NumeroDocumento, DataEmissao, ClienteID, TotalLiquido, TotalIVA, TotalEUR,
  ATDocCodeID, Hash) VALUES
  (701, 1, 'A', 1, '2012-05-10 10:00:00', 701, 28.00, 6.44, 34.44, NULL, 'aGFzaDE='),
  (702, 7, 'A', 1, '2012-06-02 11:00:00', 701, 4.00, 0.92, 4.92, NULL, 'aGFzaDI='),
  (703, 1, 'A', 2, '2013-03-15 09:30:00', 702, 28.40, 3.69, 32.09, NULL, 'aGFzaDM='),
  (704, 30, 'A', 1, '2013-08-01 15:00:00', 701, 8.00, 1.84, 9.84, NULL, NULL),
  (705, 1, 'A', 3, '2013-08-06 10:00:00', 701, 8.00, 1.84, 9.84, NULL, 'aGFzaDU='),
  (706, 6, '1', 1, '2013-08-07 08:00:00', 701, 8.00, 1.84, 9.84, NULL, 'aGFzaDY='),
  (707, 1, 'A', 4, '2014-02-10 12:00:00', 700, 6.40, 1.47, 7.87, NULL, 'aGFzaDc='),
  (708, 6, '1', 2, '2014-02-11 08:00:00', 702, 6.40, 1.47, 7.87, 'AT2014A2', 'aGFzaDg='),
  (709, 2, 'A', 1, '2014-02-20 16:00:00', 700, 7.87, 0, 7.87, NULL, 'aGFzaDk=');
SET @caneta = (SELECT ProdutoID FROM Pro_Produto WHERE Referencia = 'CAN-01');
SET @papel = (SELECT ProdutoID FROM Pro_Produto WHERE Referencia = 'PAP-A4');
SET @cafe = (SELECT ProdutoID FROM Pro_Produto WHERE Referencia = 'CAFE-1');
INSERT INTO Doc_DocumentoLinha (DocumentoID, NumeroLinha, ProdID, Descricao, Quantidade, PrecoUnitario, Valor, TaxaIVA, DocumentoAnteriorID) VALUES
  (701, 1, @caneta, 'Caneta azul', 10, 0.40, 4.00, 23, NULL), (701, 2, @papel, 'Papel A4 (resma)', 5, 4.80, 24.00, 23, NULL),
  (702, 1, @caneta, 'Devolução de canetas', 10, 0.40, 4.00, 23, 701),
  (703, 1, @cafe, 'Café em grão', 2, 14.20, 28.40, 13, NULL),
  (704, 1, @caneta, 'Caneta azul', 20, 0.40, 8.00, 23, NULL), (705, 1, @caneta, 'Caneta azul', 20, 0.40, 8.00, 23, 704),
  (706, 1, @caneta, 'Caneta azul', 20, 0.40, 8.00, 23, 704),
  (707, 1, @papel, 'Papel A4 (resma)', 2, 3.20, 6.40, 23, NULL), (708, 1, @papel, 'Papel A4 (resma)', 2, 3.20, 6.40, 23, NULL),
  (709, 1, NULL, 'Pagamento da FT A/4', 1, 6.40, 6.40, 23, 707);
