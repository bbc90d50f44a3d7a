/*
 * Thin wrapper over the toolkit's default WeakReferenceMessenger. Recipients subscribe per message
 * type and senders broadcast to every registered recipient. Recipients are held weakly, so they
 * can be collected without unsubscribing.
 */
using System;
using CommunityToolkit.Mvvm.Messaging;
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace BabySleepTracker.Infrastructure.Helpers;

public static class EventAggregator
{
    public static void Subscribe<TMessage>(object recipient, Action<TMessage> callback) where TMessage : class
    {
        // The messenger throws on a second registration for the same recipient and message type.
        // Only the first callback is kept, and later ones are ignored.
        if (!WeakReferenceMessenger.Default.IsRegistered<TMessage>(recipient))
        {
            WeakReferenceMessenger.Default.Register<TMessage>(recipient, (_, input) => callback(input));
        }
    }
    
    public static void Subscribe<TMessage>(object recipient, Action callback) where TMessage : class
    {
        if (!WeakReferenceMessenger.Default.IsRegistered<TMessage>(recipient))
        {
            WeakReferenceMessenger.Default.Register<TMessage>(recipient, (_, _) => callback());
        }
    }
    
    public static void SendMessage<TMessage>(TMessage message) where TMessage : class
    {
        // Delivered synchronously to all current recipients of TMessage.
        WeakReferenceMessenger.Default.Send(message);
    }

    public static void Unsubscribe<TMessage>(object recipient) where TMessage : class
    {
        // Unsubscribing a recipient that is not registered does nothing.
        if (WeakReferenceMessenger.Default.IsRegistered<TMessage>(recipient))
        {
            WeakReferenceMessenger.Default.Unregister<TMessage>(recipient);
        }
    }
}
