/*
 * Lists the item properties a search can target, from subject and body to dates, people,
 * attachments and size, and gives each value an EnumDescription label for display.
 */
using C2Common.EnumExtensions;

namespace Office365Backup.Common.Search
{
    public enum EnumSearchProperty
    {
        /// <summary>
        /// Zero is the enum's default value, so an unset property reads as Unknown.
        /// </summary>
        [EnumDescription("Unknown")]
        Unknown = 0,
        [EnumDescription("Common fields")]
        CommonFields = 1,
        [EnumDescription("Subject")]
        Subject = 2,
        [EnumDescription("Body")]
        Body = 3,
        [EnumDescription("Created on")]
        Created = 4,
        [EnumDescription("Modified on")]
        Modified = 5,
        [EnumDescription("Attachments")]
        Attachments = 6,
        [EnumDescription("Received on")]
        Received = 7,
        [EnumDescription("Sent on")]
        Sent = 8,
        [EnumDescription("Sender")]
        Sender = 9,
        [EnumDescription("Recipients")]
        Recipients = 10,
        [EnumDescription("Size")]
        Size = 11
    }
}
