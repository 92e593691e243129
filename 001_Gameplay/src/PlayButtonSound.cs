/*
 * Concrete AbstractButton subclass that adds no behaviour of its own.
 */
using UnityEngine;

public class PlayButtonSound : AbstractButton
{
	public PlayButtonSound()
	{
	}
}
