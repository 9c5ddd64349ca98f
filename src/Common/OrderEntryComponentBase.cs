using CALBETEC.Mercury.Common.Data;

namespace CALBETEC.Mercury.Common
{
    /// <summary>
    /// Base of the order entry data access components: the database they use and their log.
    /// </summary>
    public abstract class OrderEntryComponentBase
    {
        private readonly Logger _log;

        protected OrderEntryComponentBase()
        {
            _log = new Logger(GetType().Name);
        }

        protected Database Database
        {
            get { return Database.Mercury; }
        }

        protected Logger Log
        {
            get { return _log; }
        }
    }
}
