/*
 * Purchase verification result: status code, message, and a nullable state that stays null until
 * set.
 */
namespace com.adjust.sdk.purchase
{
    public class ADJPVerificationInfo
    {
        public int StatusCode { get; set; }
        public string Message { get; set; }
        public ADJPVerificationState? VerificationState { get; set; }
    }
}
