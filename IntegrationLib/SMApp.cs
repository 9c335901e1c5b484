/*
 * Entity mapped to the SMApps table for one application account: login email, user name and
 * password, App_Id and App_Name, App_Key and App_Token, a color, store count, folder path, picture
 * size and owning FirmId. It derives from BaseEntity like the other SM* entities.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IntegrationLib
{
    [Table("SMApps")]
    public class SMApp : BaseEntity {
        /// <summary>
        /// Carries no [Key] attribute, so Entity Framework's convention makes the property named Id
        /// the primary key.
        /// </summary>
        public Int32 Id { get; set; }

        public string email { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        public Int32 App_Id { get; set; }

        public string App_Name { get; set; }

        /// <summary>
        /// A plain int here, not the Helper.AktifPasif enum used by SMFirm and SMSanalMagaza.
        /// </summary>
        public Int32 Status { get; set; }

        public string App_Key { get; set; }

        public string App_Token { get; set; }

        public string Color { get; set; }

        public Int32 StoreCount { get; set; }

        public string FolderPath { get; set; }

        public Int32 PictureX { get; set; }

        public Int32 PictureY { get; set; }

        public Int32 FirmId { get; set; }

        public bool ConnectionLost { get; set; }
    }
}
