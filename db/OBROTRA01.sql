-- == 009: customer search of ctrlGenericSearch (SearchBusinessRules.Search -> spSearchCustomer) ==
-- Entities with their customer number, folders of an entity and cases of a folder.
CREATE TABLE Entity (IDEntity INT AUTO_INCREMENT PRIMARY KEY, Name NVARCHAR(200), IDAttributeCustomer INT, InternalReference NVARCHAR(50));
CREATE TABLE KLFolder (IDKLFolder INT AUTO_INCREMENT PRIMARY KEY, IDEntity INT, InternalReference NVARCHAR(50), Description NVARCHAR(200));
CREATE TABLE KLCase (IDKLCase INT AUTO_INCREMENT PRIMARY KEY, IDKLFolder INT, InternalReference NVARCHAR(50), Description NVARCHAR(200));
-- Customers matching every given filter (NULL = not filtered); Name matches anywhere in the name.
CREATE PROCEDURE spSearchCustomer(IDKLFolder INT, IDAttributeCustomer INT, Name NVARCHAR(200), InternalReference NVARCHAR(50), IDEntity INT, IDKLCase INT)
  SELECT e.IDEntity, e.Name, e.IDAttributeCustomer, e.InternalReference FROM Entity e
  WHERE e.IDAttributeCustomer IS NOT NULL
    AND (Name IS NULL OR e.Name LIKE CONCAT('%', Name, '%'))
    AND (IDAttributeCustomer IS NULL OR e.IDAttributeCustomer = IDAttributeCustomer)
    AND (InternalReference IS NULL OR e.InternalReference LIKE CONCAT('%', InternalReference, '%'))
    AND (IDEntity IS NULL OR e.IDEntity = IDEntity)
    AND (IDKLFolder IS NULL OR EXISTS (SELECT 1 FROM KLFolder f WHERE f.IDKLFolder = IDKLFolder AND f.IDEntity = e.IDEntity))
    AND (IDKLCase IS NULL OR EXISTS (SELECT 1 FROM KLCase c JOIN KLFolder f ON f.IDKLFolder = c.IDKLFolder
                                      WHERE c.IDKLCase = IDKLCase AND f.IDEntity = e.IDEntity));
