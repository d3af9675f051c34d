/*
 * Contract for objects that receive Update and FixedUpdate ticks from whatever drives them.
 */
using UnityEngine;

public interface IUpdatable {

	void Update ();
	void FixedUpdate();
}
