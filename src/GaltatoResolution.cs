/*
 * Declares a singleton component that has only an empty constructor.
 */
using UnityEngine;

public class GaltatoResolution : Singleton<GaltatoResolution> {

	public GaltatoResolution () {
	}
}
