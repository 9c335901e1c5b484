/*
 * Base class giving entities nullable creation and update timestamps.
 */
using System;

namespace IntegrationLib
{
    public class BaseEntity
    {
        public DateTime? CreatedDate { get; set; }
        public DateTime? UpdatedDate { get; set; }
    }
}
