-- A sample store for the settings window (load into the integration's database): a Logo firm, the store
-- with its setting, two ITEXT parameters, two banks; and the Logo bank accounts the bank dialog offers.
INSERT INTO SMFirm (Name, Title, Status, Logo_CompanyNr, Logo_PeriodNr) VALUES (N'Örnek Ticaret', N'Örnek Ticaret A.Ş.', 1, 1, 1)
GO
INSERT INTO SMSanalMagaza (StoreName, App_Id, StoreId, SanalMagazaAciklamasi, SanalMagazaUrl, Status)
    VALUES (N'Demo Magaza', 1, 1, N'Demo mağaza', N'https://demo.example.com', 1)
GO
INSERT INTO SMSanalMagazaSetting (SanalMagazaId, [Limit], SmDateFilter, StopGetOrdersFromWeb, StopTransferProcesses, OrderStatus,
    FirmaId, LOGO_POST_TYPE, INVOICETYPE, SRVPAY_CART_TYPE, SRV_CART_TYPE, VadeFarkiTuru, Workplace, Warehouse,
    INDIRIM_SATIRLARI_AKTAR, ORDER_DATE_ISNOW, ParaBirimiGenel, ParaBirimiSatir, TRANSACTION_CURR, OrderLineReserved, RC_RATE,
    ItemUnitSet, LogoTorbaCariStatus, SHIPINFO_TYPE, C_CURR, GL_CODE_TYPE, C_INSTEAD_OF_DISPATCH, SevkAdresiOlustur,
    CUSTOMER_MATCH, EXTACCESSFLAGS, CHUNVAN2, LOGO_ORDER_POST_DETAIL, EARCHIVE_SEND_MODE, OdemeSekli, IrsaliyeYerineGecer,
    eArsivTipi, EARSIVTYPE, PROFILE_ID, ISPERCURR, AmbarSirasiKontrolu, CreditCart_Post, MalzemeOlustur, CUSTOMERSTARTCODE, GL_CODE)
VALUES ((SELECT MIN(Id) FROM SMSanalMagaza WHERE StoreName = N'Demo Magaza'), 50, '2024-01-01', 'false', 'false', 2,
    (SELECT MIN(Id) FROM SMFirm WHERE Logo_CompanyNr = 1), 0, 7, 0, 0, 0, N'1', N'0',
    'true', 'false', 0, 5, 0, 'false', 'false',
    0, 'false', 0, 0, 'false', 'false', 'false',
    'false', 1, 'false', 'false', 0, 0, 'false',
    0, 'false', 1, 'false', 'false', 'false', 'false', N'120.01.', N'120.01.001')
GO
INSERT INTO SMITEXTParameters (SanalMagazaId, Type_, Caption, Label, IsActive)
SELECT Id, 1, N'Sipariş No', N'Sipariş:', 'true' FROM SMSanalMagaza WHERE StoreName = N'Demo Magaza'
GO
INSERT INTO SMITEXTParameters (SanalMagazaId, Type_, Caption, Label, IsActive)
SELECT Id, 2, N'Kargo Takip No', N'Kargo:', 'false' FROM SMSanalMagaza WHERE StoreName = N'Demo Magaza'
GO
INSERT INTO SMBank (BankDefinition, ERPID, SanalMagazaId) SELECT N'Garanti', 0, Id FROM SMSanalMagaza WHERE StoreName = N'Demo Magaza'
GO
INSERT INTO SMBank (BankDefinition, ERPID, SanalMagazaId) SELECT N'Akbank', 0, Id FROM SMSanalMagaza WHERE StoreName = N'Demo Magaza'
GO
CREATE TABLE [LOGODB]..LG_001_BANKACC (LOGICALREF int NOT NULL PRIMARY KEY, CODE nvarchar(100), DEFINITION_ nvarchar(200))
INSERT INTO [LOGODB]..LG_001_BANKACC VALUES (1, N'102.01.001', N'Garanti POS Hesabı'), (2, N'102.01.002', N'Akbank POS Hesabı')
GO
