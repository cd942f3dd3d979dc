/*
 * Describes a denomination row for a SQLite table via sqlite-net, with text columns capped by
 * MaxLength, creation and modification timestamps, and a 64-bit whole-number amount.
 */
using System;
using SQLite;


namespace RenneLor
{
    public class Denomination
    {
        public Denomination()
        {
        }
        [MaxLength(50)]
        public String ID { get; set; }
        [MaxLength(200)]
        public String Title { get; set; }
        [MaxLength(200)]
        public String RenvevelList { get; set; }
        [MaxLength(50)]
        public String CultureCode { get; set; }
        public DateTime CreatedOn { get; set; }
        public DateTime LastModifiedOn { get; set; }
        public Int64 Amount { get; set; }

    }
}
