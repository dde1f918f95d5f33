/*
 * Shared contracts for chainable blur settings, disposable managers and modules, copyable pooled
 * objects that report destruction, resettable views, and an int-counter timer callback.
 */
using System;
using UnityEngine;

namespace Core
{
    public interface IBlur
    {
        int ID { get; }
        /// <summary>
        /// Each setter returns IBlur, so calls chain, as in SetBlur(x).SetLight(y).SetAlpha(z).
        /// </summary>
        IBlur SetBlur(float value);
        IBlur SetLight(float light);
        IBlur SetAlpha(float alpha);
    }

    public interface IManager : IDisposable
    {
        int Count { get; }
    }

    public interface IModule : IDisposable
    {
        int ID { get; }
        void Start();
    }

    public interface IPoolable : IDisposable
    {
        event Action<IPoolable> DestroyedEvent;
        bool Destroyed { get; }
        GameObject GameObject { get; }
        IPoolable Copy();
    }

    public interface IView : IDisposable
    {
        void Init();
        void Reset();
    }

    /// <summary>
    /// This delegate is a separate type from the global TimerCallBack with the same signature, so
    /// an instance of one can't be assigned to the other.
    /// </summary>
    public delegate void TimerCallBack(int counter);
}
