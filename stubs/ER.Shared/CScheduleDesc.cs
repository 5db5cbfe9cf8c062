// Stand-in for the maker's scheduler settings (ER.Shared.Settings.Scheduler): the schedule descriptor
// that every job carries. Jobs only construct and serialize it.
using System.Runtime.Serialization;

namespace ER.Shared.Settings.Scheduler
{
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class CScheduleDesc
    {
    }
}
