-- == 014/004: companies of the e-fatura sender; licence tables of the NIF/PUK rules ==
-- PinId 0: the company holds no licence (no PIN/PUK of this installation is shipped).
CREATE TABLE Empresas (EmpresaId INT AUTO_INCREMENT PRIMARY KEY, NomeEmpresa NVARCHAR(100), NomeBaseDados NVARCHAR(50), PinId INT NOT NULL DEFAULT 0,
  Chave NVARCHAR(100), ProximoScript INT, ScriptOk INT, eGrupo INT, prioridade INT, NumContribuinte NVARCHAR(20));
INSERT INTO Empresas (NomeEmpresa, NomeBaseDados, PinId, NumContribuinte) VALUES ('Empresa Demonstração, Lda', 'FensatiaGest002', 0, '501 234 560');
CREATE TABLE Pin (PinID INT AUTO_INCREMENT PRIMARY KEY, Pin NVARCHAR(50), Principal INT, DataInicio NVARCHAR(100), DataFim NVARCHAR(100), Chave NVARCHAR(100));
CREATE TABLE Pin2 (Pin2ID INT AUTO_INCREMENT PRIMARY KEY, Pin2 NVARCHAR(100), DataRegisto NVARCHAR(100), DataUltimoAcesso NVARCHAR(100),
  DataLimite NVARCHAR(100), NomeComputador NVARCHAR(100));
CREATE TABLE PUK (PukID INT AUTO_INCREMENT PRIMARY KEY, PinID INT, Pin2ID INT, Puk NVARCHAR(100));
-- == 007: licence tables of the SAF-T licence check (Classes/License.cs); no licence ships, so they stay empty ==
CREATE TABLE Licensa (ModuleKey NVARCHAR(20), EmpresaID INT, NIF NVARCHAR(50), ActivationKey NVARCHAR(50), IsActive INT, IDModuleKey INT);
CREATE TABLE Modulos (IDModule INT AUTO_INCREMENT PRIMARY KEY, ModuleKey NVARCHAR(20));
