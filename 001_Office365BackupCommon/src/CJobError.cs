/*
 * A serializable record of one job error, holding the local time it was made and the exception
 * message, with optional extra context placed before the message on its own line.
 */
using System;
using System.Runtime.Serialization;


namespace Office365Backup.Common
{
    /// <summary>
    /// Entity representing the error of a job.
    /// </summary>
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class CJobError
    {
        #region Properties

        [DataMember]
        public DateTime TimeStamp
        {
            get;
            set;
        }

        [DataMember]
        public string ErrorMessage
        {
            get;
            set;
        }

        #endregion Properties

        #region Constructors

        public CJobError()
        {
        }

        public CJobError(Exception ex)
        {
            C2Common.Ensure.ParamNotNull(ex, "ex");

            this.TimeStamp = System.DateTime.Now;
            this.ErrorMessage = ex.Message;
        }

        /// <summary>
        /// If the extra text is non-empty it goes first, followed by a newline and the exception
        /// message; for example, "Opening folder" and "Timeout" give two lines. Only the message is
        /// kept, not the stack trace or any inner exceptions.
        /// </summary>
        public CJobError(Exception ex, string strAdditionalInfo)
        {
            C2Common.Ensure.ParamNotNull(ex, "ex");

            this.TimeStamp = System.DateTime.Now;

            if (!String.IsNullOrEmpty(strAdditionalInfo))
            {
                this.ErrorMessage = strAdditionalInfo + Environment.NewLine + ex.Message;
            }
            else
            {
                this.ErrorMessage = ex.Message;
            }
        }

        #endregion Constructors
    }
}
