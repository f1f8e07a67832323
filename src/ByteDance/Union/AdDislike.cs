/*
 * Wraps an Android Java object so that Unity code can open its dislike dialog and register a
 * listener, forwarding each call by Java method name.
 */
using UnityEngine;

namespace ByteDance.Union
{
    public sealed class AdDislike
    {
        readonly AndroidJavaObject ad;
        internal AdDislike(AndroidJavaObject ad) {
            this.ad = ad;
        }

        public void ShowDislikeDialog() {
            ad.Call("showDislikeDialog");
        }

        public void SetDislikeInteractionCallback(IDislikeInteractionListener listener) {
            // The listener is wrapped in a DislikeInteractionCallback before it is passed to the
            // Java side.
            ad.Call("setDislikeInteractionCallback", new DislikeInteractionCallback(listener));
        }
    }
}
