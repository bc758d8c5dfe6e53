/*
 * Plays the particle effects of the game screen: a copy of the effect of a PFXType is placed at the
 * target in the effects container and removed when it has played, or, for the looping power-up bar
 * effect, when it is stopped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PFXManager : MonoBehaviour
{
	class PlayingPFX
	{
		public PFXType type;
		public GameObject pfx;
	}

	public static PFXManager instance;

	// the effect of each PFXType
	[SerializeField]
	GameObject daubPfx;
	[SerializeField]
	GameObject daubWithItemPfx;
	[SerializeField]
	GameObject powerupBarPfx;
	[SerializeField]
	GameObject powerupBarActivatedPfx;
	[SerializeField]
	GameObject bingoCompletePfx;
	[SerializeField]
	GameObject puzzleCollectedPfx;

	// how long a one-shot effect plays
	[SerializeField]
	float pfxTime = 1f;

	List<PlayingPFX> playing = new List<PlayingPFX>();

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Plays the effect of type on target; spriteName is the item shown with a daub.
	/// </summary>
	public void SetPFX(GameObject target, PFXType type, string spriteName = null)
	{
		GameObject pfx = (GameObject)Instantiate(GetPFX(type), target.transform.position, Quaternion.identity);
		pfx.name = type.ToString();
		pfx.transform.parent = ObjManager.pfxContainer;
		pfx.SetActive(true);
		if (!string.IsNullOrEmpty(spriteName))
		{
			NGUITools.AddMissingComponent<UISprite>(pfx).spriteName = spriteName;
		}
		PlayingPFX item = new PlayingPFX() { type = type, pfx = pfx };
		playing.Add(item);
		if (type != PFXType.PowerupBar)
		{
			StartCoroutine(EndPFX(item));
		}
	}

	public void StopAllPFX(PFXType type)
	{
		foreach (PlayingPFX item in playing.FindAll(t => t.type == type))
		{
			Remove(item);
		}
	}

	public void ResetPFX()
	{
		foreach (PlayingPFX item in playing.ToArray())
		{
			Remove(item);
		}
	}

	IEnumerator EndPFX(PlayingPFX item)
	{
		yield return new WaitForSeconds(pfxTime);
		Remove(item);
	}

	void Remove(PlayingPFX item)
	{
		if (playing.Remove(item))
		{
			Destroy(item.pfx);
		}
	}

	GameObject GetPFX(PFXType type)
	{
		switch (type)
		{
		case PFXType.Daub:
			return daubPfx;
		case PFXType.DaubWIthItem:
			return daubWithItemPfx;
		case PFXType.PowerupBar:
			return powerupBarPfx;
		case PFXType.PowerupBarActivated:
			return powerupBarActivatedPfx;
		case PFXType.BingoComplete:
			return bingoCompletePfx;
		default:
			return puzzleCollectedPfx;
		}
	}
}
