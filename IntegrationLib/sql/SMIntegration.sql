-- The integration's own tables, one for each DbSet of DbModel (EF6 database initialization is off).
-- Run against the integration's database (App.config DbName).

CREATE TABLE [dbo].[SMFirm] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Name] nvarchar(max) NULL,
    [Title] nvarchar(max) NULL,
    [Status] int NOT NULL,
    [Logo_CompanyNr] smallint NOT NULL,
    [Logo_PeriodNr] smallint NOT NULL,
    [CreatedDate] datetime NULL,
    [UpdatedDate] datetime NULL
)
GO
CREATE TABLE [dbo].[SMApps] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [email] nvarchar(max) NULL,
    [UserName] nvarchar(max) NULL,
    [Password] nvarchar(max) NULL,
    [App_Id] int NOT NULL,
    [App_Name] nvarchar(max) NULL,
    [Status] int NOT NULL,
    [App_Key] nvarchar(max) NULL,
    [App_Token] nvarchar(max) NULL,
    [Color] nvarchar(max) NULL,
    [StoreCount] int NOT NULL,
    [FolderPath] nvarchar(max) NULL,
    [PictureX] int NOT NULL,
    [PictureY] int NOT NULL,
    [FirmId] int NOT NULL,
    [ConnectionLost] bit NOT NULL,
    [CreatedDate] datetime NULL,
    [UpdatedDate] datetime NULL
)
GO
CREATE TABLE [dbo].[SMSanalMagaza] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [StoreName] nvarchar(max) NULL,
    [App_Id] int NOT NULL,
    [StoreId] int NOT NULL,
    [SanalMagazaAciklamasi] nvarchar(max) NULL,
    [SanalMagazaUrl] nvarchar(max) NULL,
    [Status] int NOT NULL,
    [CreatedDate] datetime NULL,
    [UpdatedDate] datetime NULL
)
GO
CREATE TABLE [dbo].[SMSanalMagazaSetting] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [SanalMagazaId] int NOT NULL,
    [Limit] int NOT NULL,
    [SmDateFilter] datetime NULL,
    [StopGetOrdersFromWeb] bit NOT NULL,
    [StopTransferProcesses] bit NOT NULL,
    [OrderStatus] int NOT NULL,
    [FirmaId] int NOT NULL,
    [LOGO_POST_TYPE] smallint NOT NULL,
    [INVOICETYPE] int NOT NULL,
    [SRVPAY_PRICE_CODE] nvarchar(max) NULL,
    [SRVCARD_CODE] nvarchar(max) NULL,
    [SRVPAY_CART_TYPE] smallint NOT NULL,
    [SRV_CART_TYPE] smallint NOT NULL,
    [VadeFarkiTuru] smallint NOT NULL,
    [VadeFarkiKodu] nvarchar(max) NULL,
    [Workplace] nvarchar(max) NULL,
    [Section] nvarchar(max) NULL,
    [Factory] nvarchar(max) NULL,
    [Warehouse] nvarchar(max) NULL,
    [TasiyiciKodu] nvarchar(max) NULL,
    [INDIRIM_SATIRLARI_AKTAR] bit NOT NULL,
    [ORDER_DATE_ISNOW] bit NOT NULL,
    [TRADINGGRP] nvarchar(max) NULL,
    [SPECODE] nvarchar(max) NULL,
    [DOCODE] nvarchar(max) NULL,
    [CYPHCODE] nvarchar(max) NULL,
    [OdemePlani] nvarchar(max) NULL,
    [SALESMAN_CODE] nvarchar(max) NULL,
    [ParaBirimiGenel] int NOT NULL,
    [ParaBirimiSatir] int NOT NULL,
    [TRANSACTION_CURR] int NOT NULL,
    [OrderLineReserved] bit NOT NULL,
    [RC_RATE] bit NOT NULL,
    [ItemUnitSet] int NOT NULL,
    [LogoTorbaCariStatus] bit NOT NULL,
    [LogoTorbaCariCode] nvarchar(max) NULL,
    [SHIPINFO_TYPE] smallint NOT NULL,
    [CUSTOMERSTARTCODE] nvarchar(max) NULL,
    [CUSTOMERCODENEXTNUMBER] nvarchar(max) NULL,
    [CUSTOMER_TRADINGGRP] nvarchar(max) NULL,
    [C_SPECODE] nvarchar(max) NULL,
    [C_SPECODE2] nvarchar(max) NULL,
    [C_SPECODE3] nvarchar(max) NULL,
    [C_CYPHCODE] nvarchar(max) NULL,
    [C_CURR] int NOT NULL,
    [GL_CODE_TYPE] bit NOT NULL,
    [GL_CODE] nvarchar(max) NULL,
    [GL_CODE_START] nvarchar(max) NULL,
    [C_INSTEAD_OF_DISPATCH] bit NOT NULL,
    [SevkAdresiOlustur] bit NOT NULL,
    [CUSTOMER_MATCH] bit NOT NULL,
    [EXTACCESSFLAGS] int NOT NULL,
    [CHUNVAN2] bit NOT NULL,
    [LOGO_ORDER_POST_DETAIL] bit NOT NULL,
    [EARCHIVE_SEND_MODE] smallint NOT NULL,
    [OdemeSekli] int NOT NULL,
    [OdemeAracısı] nvarchar(max) NULL,
    [IrsaliyeYerineGecer] bit NOT NULL,
    [WebAdresi] nvarchar(max) NULL,
    [eArsivTipi] int NOT NULL,
    [VATEXCEPT_CODE] nvarchar(max) NULL,
    [EARSIVTYPE] bit NOT NULL,
    [PROFILE_ID] int NOT NULL,
    [ISPERCURR] bit NOT NULL,
    [AmbarSirasiKontrolu] bit NOT NULL,
    [AmbarSirasi] nvarchar(max) NULL,
    [CreditCart_Post] bit NOT NULL,
    [PayPlanHavale] nvarchar(max) NULL,
    [PayPlanKapidaOdeme] nvarchar(max) NULL,
    [PayPlanKrediKarti] nvarchar(max) NULL,
    [MalzemeOlustur] bit NOT NULL,
    [MalzemeBirimSeti] nvarchar(max) NULL,
    [MalzemeozelKod1] nvarchar(max) NULL,
    [MalzemeozelKod2] nvarchar(max) NULL,
    [MalzemeozelKod3] nvarchar(max) NULL,
    [MalzemeozelKod4] nvarchar(max) NULL,
    [MalzemeozelKod5] nvarchar(max) NULL,
    [MalzemeYetkiKodu] nvarchar(max) NULL,
    [VirmanCustomerCode] nvarchar(max) NULL,
    [VirmanIsyeri] nvarchar(max) NULL,
    [VirmanYetkiKodu] nvarchar(max) NULL,
    [CreatedDate] datetime NULL,
    [UpdatedDate] datetime NULL
)
GO
CREATE TABLE [dbo].[SMSanalMagazaEslestirme] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [SanalMagazaId] int NOT NULL,
    [TYPE_] int NOT NULL,
    [ESLESTIRMEALAN] int NOT NULL,
    [Etiket] nvarchar(max) NULL,
    [CreatedDate] datetime NULL,
    [UpdatedDate] datetime NULL
)
GO
CREATE TABLE [dbo].[SMITEXTParameters] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [SanalMagazaId] int NOT NULL,
    [Type_] int NOT NULL,
    [Caption] nvarchar(max) NULL,
    [Label] nvarchar(max) NULL,
    [IsActive] bit NOT NULL,
    [CreatedDate] datetime NULL,
    [UpdatedDate] datetime NULL
)
GO
CREATE TABLE [dbo].[SMBank] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [BankDefinition] nvarchar(max) NULL,
    [ERPHesapKodu] nvarchar(max) NULL,
    [ERPHesapAciklama] nvarchar(max) NULL,
    [ERPID] int NOT NULL,
    [OdemePlani] nvarchar(max) NULL,
    [SanalMagazaId] int NOT NULL,
    [CreatedDate] datetime NULL,
    [UpdatedDate] datetime NULL
)
GO
CREATE TABLE [dbo].[SMCustomer] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [WebId] int NOT NULL,
    [SanalMagazaId] int NOT NULL,
    [FirstName] nvarchar(max) NULL,
    [LastName] nvarchar(max) NULL,
    [eMail] nvarchar(max) NULL,
    [Gsm] nvarchar(max) NULL,
    [TCKimlikNo] nvarchar(max) NULL,
    [TaxCode] nvarchar(max) NULL,
    [TaxOffice] nvarchar(max) NULL,
    [CompanyTitle] nvarchar(max) NULL,
    [LogoCode] nvarchar(max) NULL,
    [ERPID] int NOT NULL,
    [CreatedDate] datetime NULL,
    [UpdatedDate] datetime NULL
)
GO
CREATE TABLE [dbo].[SMBillingDetail] (
    [CustomerId] int NOT NULL,
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Address] nvarchar(max) NULL,
    [City] nvarchar(max) NULL,
    [District] nvarchar(max) NULL,
    [PostCode] nvarchar(max) NULL,
    [FullName] nvarchar(max) NULL,
    [Gsm] nvarchar(max) NULL,
    [CompanyTitle] nvarchar(max) NULL,
    [CreatedDate] datetime NULL,
    [UpdatedDate] datetime NULL
)
GO
CREATE TABLE [dbo].[SMShippingDetail] (
    [CustomerId] int NOT NULL,
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Address] nvarchar(max) NULL,
    [City] nvarchar(max) NULL,
    [District] nvarchar(max) NULL,
    [FullName] nvarchar(max) NULL,
    [PostCode] nvarchar(max) NULL,
    [Gsm] nvarchar(max) NULL,
    [LogoCode] nvarchar(max) NULL,
    [ERPID] int NOT NULL,
    [CreatedDate] datetime NULL,
    [UpdatedDate] datetime NULL
)
GO
CREATE TABLE [dbo].[SMProduct] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ItemId] nvarchar(max) NULL,
    [ProductId] nvarchar(max) NOT NULL,
    [Price] decimal(18,2) NULL,
    [Title] nvarchar(max) NULL,
    [SubTitle] nvarchar(max) NULL,
    [ProductSellerCode] nvarchar(max) NULL,
    [LogoCode] nvarchar(max) NULL,
    [SanalMagazaId] int NOT NULL,
    [KDV] int NULL,
    [CreatedDate] datetime NULL,
    [UpdatedDate] datetime NULL
)
GO
CREATE TABLE [dbo].[SMSale] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [SanalMagazaId] int NOT NULL,
    [WebId] int NOT NULL,
    [Number] nvarchar(max) NULL,
    [StoreNumber] nvarchar(max) NULL,
    [StoreName] nvarchar(max) NULL,
    [OrderDate] datetime NOT NULL,
    [Description] nvarchar(max) NULL,
    [DiscountTotal] decimal(18,2) NOT NULL,
    [ShipmentTotal] decimal(18,2) NOT NULL,
    [SubTotal] decimal(18,2) NOT NULL,
    [TaxTotal] decimal(18,2) NOT NULL,
    [Total] decimal(18,2) NOT NULL,
    [CargoFirm] nvarchar(max) NULL,
    [TrackNumber] nvarchar(max) NULL,
    [PaymentType] nvarchar(max) NULL,
    [CustomerId] int NOT NULL,
    [LogoStatus] bit NOT NULL,
    [ERPID] int NOT NULL,
    [LogoCode] nvarchar(max) NULL,
    [LogoError] nvarchar(max) NULL,
    [UpdateOrderStatus] bit NOT NULL,
    [CreatedDate] datetime NULL,
    [UpdatedDate] datetime NULL
)
GO
CREATE TABLE [dbo].[SMSaleLine] (
    [SaleId] int NOT NULL,
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [InvoiceAmount] decimal(18,2) NOT NULL,
    [Price] decimal(18,2) NOT NULL,
    [Quantity] decimal(18,2) NOT NULL,
    [ProductId] int NOT NULL,
    [Kdv] int NOT NULL,
    [DiscountTotal] decimal(18,2) NOT NULL,
    [Description] nvarchar(max) NULL,
    [SaleLineId] nvarchar(max) NULL,
    [CustomerDescription] nvarchar(max) NULL,
    [CampaignNumber] nvarchar(max) NULL,
    [IsPromotion] bit NOT NULL,
    [CreatedDate] datetime NULL,
    [UpdatedDate] datetime NULL
)
GO
CREATE TABLE [dbo].[SMCreditCard] (
    [SaleId] int NOT NULL,
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ERPStatus] bit NOT NULL,
    [ERPID] int NOT NULL,
    [ERPCode] nvarchar(max) NULL,
    [ERPBankAccCode] nvarchar(max) NULL,
    [CustomerId] int NOT NULL,
    [SanalMagazaId] int NOT NULL,
    [IBanNo] nvarchar(max) NULL,
    [PaymentDate] datetime NOT NULL,
    [CreditCardHolder] nvarchar(max) NULL,
    [CreditCardNumber] nvarchar(max) NULL,
    [PosExpense] float NOT NULL,
    [TaxInTotalPrice] float NOT NULL,
    [PosMonth] int NOT NULL,
    [PosRatio] float NOT NULL,
    [PaymentDescription] nvarchar(max) NULL,
    [ExchangePrice] float NOT NULL,
    [CurrencyCode] nvarchar(max) NULL,
    [RatioDescription] nvarchar(max) NULL,
    [PaymentPlan] nvarchar(max) NULL,
    [PaymentId] int NOT NULL,
    [CreatedDate] datetime NULL,
    [UpdatedDate] datetime NULL
)
GO
CREATE TABLE [dbo].[SMVirmans] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [SanalMagazaId] int NOT NULL,
    [WebId] int NOT NULL,
    [Number] nvarchar(max) NULL,
    [Description] nvarchar(max) NULL,
    [LogoStatus] bit NOT NULL,
    [LogoCode] nvarchar(max) NULL,
    [ERPID] int NOT NULL,
    [UpdateVirmanStatus] bit NOT NULL,
    [CreatedDate] datetime NULL,
    [UpdatedDate] datetime NULL
)
GO
CREATE TABLE [dbo].[SMVirmanLines] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [VirmanId] int NOT NULL,
    [WebId] int NOT NULL,
    [WebOrderId] int NOT NULL,
    [ErpOrder] nvarchar(max) NULL,
    [ErpInvoice] nvarchar(max) NULL,
    [Total] float NOT NULL,
    [Description] nvarchar(max) NULL,
    [VirmanWebId] int NOT NULL,
    [CreatedDate] datetime NULL,
    [UpdatedDate] datetime NULL
)
GO
