/*
 * Forwards ad events from Java to C#. Each of the five GDTCallbackProxy subclasses binds one of
 * the five callback interfaces here to the Java interface of the same name under
 * com.rentador.gdtads. When Java calls a method on that proxy, Invoke finds the method by name on
 * the C# interface and runs it on the wrapped callback with Java's arguments.
 */
using System.Reflection;
using UnityEngine;

public interface IGDTAdsMgrCallback
{
    void OnFragmentCreated();
}

public interface IUnifiedBannerCallback
{
    void OnUnifiedBannerReady();
    void OnUnifiedBannerError();
}

public interface IRewardVideoCallback
{
    void OnRewardVideoReady();
    void OnRewardVideoError();
    void OnRewardVideoCompleted();
    void OnRewardVideoClosed();
}

public interface IUnifiedInterstitialCallback
{
    void OnUnifiedInterstitialReady();
    void OnUnifiedInterstitialError();
    void OnUnifiedInterstitialClosed();
}

public interface INativeExpressCallback
{
    void OnNativeExpressReady(int index);
    void OnNativeExpressError(int index);
    void OnNativeExpressClosed(int index);
}

/// <summary>
/// Implements the Java callback interface of that name in com.rentador.gdtads: each call from Java
/// goes on to the C# method of the same name on the callback.
/// </summary>
public class GDTCallbackProxy<T> : AndroidJavaProxy
{
    private readonly T callback;

    public GDTCallbackProxy(string javaInterface, T callback) : base("com.rentador.gdtads." + javaInterface)
    {
        this.callback = callback;
    }

    public override AndroidJavaObject Invoke(string methodName, object[] args)
    {
        // GetMethod looks only on T, so each Java method name must match a method declared on the
        // interface exactly. NativeExpress events pass the slot index as their one argument.
        // DoNotWrapExceptions lets an exception thrown by the callback arrive as itself, not
        // wrapped in a TargetInvocationException.
        typeof(T).GetMethod(methodName).Invoke(callback, BindingFlags.DoNotWrapExceptions, null, args, null);
        // Every callback method is void, so Java always gets null back.
        return null;
    }
}

public class GDTAndroidMgrCallback : GDTCallbackProxy<IGDTAdsMgrCallback>
{
    public GDTAndroidMgrCallback(IGDTAdsMgrCallback callback) : base("IGDTAdsMgrCallback", callback) { }
}

public class UnifiedBannerCallback : GDTCallbackProxy<IUnifiedBannerCallback>
{
    public UnifiedBannerCallback(IUnifiedBannerCallback callback) : base("IUnifiedBannerCallback", callback) { }
}

public class RewardVideoCallback : GDTCallbackProxy<IRewardVideoCallback>
{
    public RewardVideoCallback(IRewardVideoCallback callback) : base("IRewardVideoCallback", callback) { }
}

public class UnifiedInterstitialback : GDTCallbackProxy<IUnifiedInterstitialCallback>
{
    public UnifiedInterstitialback(IUnifiedInterstitialCallback callback) : base("IUnifiedInterstitialCallback", callback) { }
}

public class NativeExpressCallback : GDTCallbackProxy<INativeExpressCallback>
{
    public NativeExpressCallback(INativeExpressCallback callback) : base("INativeExpressCallback", callback) { }
}
