// Stand-in for ByteDance's ad SDK (ByteDance.Union) and the Java dislike dialog behind it. An ad
// service: no dialog is drawn; the host (a test or the example) makes the choice on the shown dialog.
using UnityEngine;

namespace ByteDance.Union
{
    /// <summary>The dislike dialog's answers.</summary>
    public interface IDislikeInteractionListener
    {
        void OnSelected(int index, string text);
        void OnCancel();
    }

    /// <summary>Passes the Java dialog's answers on to the listener.</summary>
    public sealed class DislikeInteractionCallback : AndroidJavaProxy
    {
        readonly IDislikeInteractionListener listener;

        public DislikeInteractionCallback(IDislikeInteractionListener listener) : base("com.bytedance.sdk.openadsdk.TTAdDislike$DislikeInteractionCallback")
        {
            this.listener = listener;
        }

        public void onSelected(int index, string text) => listener.OnSelected(index, text);
        public void onCancel() => listener.OnCancel();
    }
}

namespace com.bytedance.sdk.openadsdk
{
    public class TTAdDislike
    {
        AndroidJavaProxy callback;

        /// <summary>The dialog on screen, if any.</summary>
        public static TTAdDislike Shown { get; private set; }

        public void showDislikeDialog() => Shown = this;
        public void setDislikeInteractionCallback(AndroidJavaProxy callback) => this.callback = callback;

        /// <summary>The player picks an answer on the shown dialog.</summary>
        public void Choose(int index, string text)
        {
            Shown = null;
            callback.Invoke("onSelected", new object[] { index, text });
        }

        public void Cancel()
        {
            Shown = null;
            callback.Invoke("onCancel", new object[0]);
        }
    }
}
