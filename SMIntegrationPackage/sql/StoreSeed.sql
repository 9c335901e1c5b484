-- A sample store for the settings window and a transfer round (load into the integration's database): a Logo
-- firm, the marketplace app and store 9501 of stubs/marketplace/sample.json with its setting, its ITEXT
-- parameters and two banks.
INSERT INTO SMApps (App_Id, App_Name, Status, App_Key, App_Token, StoreCount, PictureX, PictureY, FirmId, ConnectionLost)
    VALUES (9501, N'Pazaryeri', 1, N'demo-key', N'demo-token', 1, 0, 0, 1, 'false')
GO
INSERT INTO SMFirm (Name, Title, Status, Logo_CompanyNr, Logo_PeriodNr) VALUES (N'Örnek Ticaret', N'Örnek Ticaret A.Ş.', 1, 1, 1)
GO
INSERT INTO SMSanalMagaza (StoreName, App_Id, StoreId, SanalMagazaAciklamasi, SanalMagazaUrl, Status)
    VALUES (N'Demo Magaza', 9501, 9501, N'Demo mağaza', N'https://demo.example.com', 1)
GO
INSERT INTO SMSanalMagazaSetting (SanalMagazaId, [Limit], SmDateFilter, StopGetOrdersFromWeb, StopTransferProcesses, OrderStatus,
    FirmaId, LOGO_POST_TYPE, INVOICETYPE, SRVPAY_CART_TYPE, SRV_CART_TYPE, VadeFarkiTuru, Workplace, Warehouse,
    INDIRIM_SATIRLARI_AKTAR, ORDER_DATE_ISNOW, ParaBirimiGenel, ParaBirimiSatir, TRANSACTION_CURR, OrderLineReserved, RC_RATE,
    ItemUnitSet, LogoTorbaCariStatus, SHIPINFO_TYPE, C_CURR, GL_CODE_TYPE, C_INSTEAD_OF_DISPATCH, SevkAdresiOlustur,
    CUSTOMER_MATCH, EXTACCESSFLAGS, CHUNVAN2, LOGO_ORDER_POST_DETAIL, EARCHIVE_SEND_MODE, OdemeSekli, IrsaliyeYerineGecer,
    eArsivTipi, EARSIVTYPE, PROFILE_ID, ISPERCURR, AmbarSirasiKontrolu, CreditCart_Post, MalzemeOlustur, CUSTOMERSTARTCODE, GL_CODE,
    CUSTOMERCODENEXTNUMBER, VirmanCustomerCode)
VALUES ((SELECT MIN(Id) FROM SMSanalMagaza WHERE StoreName = N'Demo Magaza'), 50, '2024-01-01', 'false', 'false', 2,
    (SELECT MIN(Id) FROM SMFirm WHERE Logo_CompanyNr = 1), 0, 7, 0, 0, 0, N'1', N'0',
    'true', 'false', 0, 5, 0, 'false', 'false',
    0, 'false', 0, 0, 'false', 'false', 'false',
    'true', 1, 'false', 'false', 0, 0, 'false',
    0, 'false', 1, 'false', 'false', 'true', 'false', N'120.01.', N'120.01.001',
    N'100', N'320.01.001')
GO
INSERT INTO SMITEXTParameters (SanalMagazaId, Type_, Caption, Label, IsActive)
SELECT Id, T, C, L, CONVERT(bit, A) FROM SMSanalMagaza CROSS JOIN (VALUES (0, N'FATURA ADRESİ', N'Başlık', 1), (1, N'Ad Soyad: ', N'Ad Soyad', 1),
    (2, N'VKN/TCKN: ', N'Vergi No', 1), (3, N'GSM: ', N'GSM', 1), (4, N'İl: ', N'İl', 1), (5, N'İlçe: ', N'İlçe', 1),
    (6, N'Adres: ', N'Adres', 1), (7, N'TESLİMAT ADRESİ', N'Teslimat', 0), (8, N'Ad Soyad: ', N'Ad Soyad', 1),
    (9, N'VKN/TCKN: ', N'Vergi No', 0), (10, N'GSM: ', N'GSM', 1), (11, N'İl: ', N'İl', 1), (12, N'İlçe: ', N'İlçe', 1),
    (13, N'Adres: ', N'Adres', 1)) V (T, C, L, A) WHERE StoreName = N'Demo Magaza'
GO
INSERT INTO SMBank (BankDefinition, ERPHesapKodu, OdemePlani, ERPID, SanalMagazaId) SELECT N'Garanti', N'102.01.001', N'PP1', 1, Id FROM SMSanalMagaza WHERE StoreName = N'Demo Magaza'
GO
INSERT INTO SMBank (BankDefinition, ERPID, SanalMagazaId) SELECT N'Akbank', 0, Id FROM SMSanalMagaza WHERE StoreName = N'Demo Magaza'
GO
