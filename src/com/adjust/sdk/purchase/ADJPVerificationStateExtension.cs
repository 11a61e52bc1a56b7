/*
 * Extension method mapping an ADJPVerificationState to a readable label, e.g.
 * ADJPVerificationStatePassed gives "Verified" and ADJPVerificationStateError gives "Error while
 * verification".
 */
using System.Runtime.InteropServices;

namespace com.adjust.sdk.purchase
{
    public static class ADJPVerificationStateExtension
    {
        public static string VerificationStateToString(this ADJPVerificationState verificationState)
        {
            // The discard arm catches any value the five arms above do not match, such as an
            // undefined cast integer, so the method returns "Internal state mapping error" instead
            // of throwing.
            return verificationState switch
            {
                ADJPVerificationState.ADJPVerificationStatePassed        => "Verified",
                ADJPVerificationState.ADJPVerificationStateFailed        => "Not verified",
                ADJPVerificationState.ADJPVerificationStateUnknown       => "Unknown",
                ADJPVerificationState.ADJPVerificationStateNotVerifiable => "Not verifiable",
                ADJPVerificationState.ADJPVerificationStateError         => "Error while verification",
                _                                                        => "Internal state mapping error",
            };
        }
    }
}
