using System;

namespace CALBETEC.Mercury.Common
{
    /// <summary>
    /// Error codes of the Mercury components.
    /// </summary>
    public enum MercuryErrorCode
    {
        Unknown = 0,
        UnknownError = 1,
        GENERAL_ERROR = 2,
        SYSTEM_ERROR = 3,
        MERCURY_RUNTIME_ERROR = 4,
        FATAL = 5,
        FATAL_UNHANDLED_ERROR = 6,
        MercuryFatalError = 7
    }

    /// <summary>
    /// General error codes shared by all Mercury programs.
    /// </summary>
    public enum GeneralErrorCode
    {
        UNDEFINED_ERROR = 100
    }

    /// <summary>
    /// An error of a Mercury component, with the ID of its error code and the error that caused it.
    /// </summary>
    [Serializable]
    public class MercuryException : Exception
    {
        public int ErrorID { get; private set; }

        public MercuryException(int errorID, Exception innerException)
            : base(string.Format("{0}: {1}", errorID, innerException == null ? string.Empty : innerException.Message), innerException)
        {
            ErrorID = errorID;
        }

        public MercuryException(MercuryErrorCode errorCode, Exception innerException)
            : this((int)errorCode, innerException)
        {
        }

        public MercuryException(GeneralErrorCode errorCode, Exception innerException)
            : this((int)errorCode, innerException)
        {
        }
    }
}
