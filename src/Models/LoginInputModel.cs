/*
 * Login request body: the caller sets EmailId and Password, while CompanyCode and BranchCode are
 * public fields copied from TravellerAppConfig.Instance when each object is built.
 */
namespace Mobility.Models
{
    public class LoginInputModel
    {
        public string EmailId { get; set; }
        public string Password { get; set; }
        public string CompanyCode = TravellerAppConfig.Instance.CompanyCode;
        public string BranchCode = TravellerAppConfig.Instance.BranchCode;
    }
}
