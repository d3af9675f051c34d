/*
 * Declares the callback signature for events carrying GenericEventArgs, matching
 * IEventHandler.HandleEvent.
 */
using UnityEngine;

public delegate void GenericEvent(object sender, GenericEventArgs e);
