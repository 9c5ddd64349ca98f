// Stand-in for the Mercury licence check (the licence server is not part of this project).
// It always refuses: no feature that needs a licence is ever enabled through it.
namespace CALBETEC.Mercury.Common
{
    public class Registration
    {
        public bool IsLicensed(string feature)
        {
            return false;
        }
    }
}
