/*
 * Kinds of message item, numbered implicitly from Appointment at 0 to ContactGroup at 6.
 */
namespace Office365Backup.Common.StorageModel
{
    public enum EnumMessageClass
    {
        Appointment,
        Contact,
        Journal,
        Mail,
        StickyNote,
        Task,
        ContactGroup
    }
}
