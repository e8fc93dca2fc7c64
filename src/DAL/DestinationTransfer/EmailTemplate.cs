/*
 * Target of GetEmailTemplate's Dapper query, which fills these properties by matching column
 * names.
 */
using System;

namespace DAL.DestinationTransfer
{
    public class EmailTemplate
    {
        public int EmailTemplateCode { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
    }
}
