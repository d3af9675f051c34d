/*
 * Declares the callback signature for completion notifications that carry CompletedEventArgs.
 */
using UnityEngine;

public delegate void CompletedEventHandler(object sender, CompletedEventArgs e);
