/*
 * Contract for anything that reacts to a sender and GenericEventArgs.
 */
using UnityEngine;

public interface IEventHandler {

	void HandleEvent(object sender, GenericEventArgs e);
}
