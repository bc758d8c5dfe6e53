/*
 * Drives the scratch-card mini game: each tapped tile animates its foil away by stepping through
 * the Scratch texture frames, and once all nine tiles are done the card ends. Initialize must run
 * before scratching, because it loads the frames the animation reads.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

public class AutoScratcher : MonoBehaviour {

	public static AutoScratcher instance;
	Texture[] shapes;
	public float duration = 1.0f;
	public List<int> scratchedObjs = new List<int>();


	void Awake() {
		instance = this;
	}

	#region User Defined Methods

	public void Initialize() {
		shapes = GetScratchShapes();
		int maxlen = shapes.Max(t => t.name.Length);
		// Pads names with zeros to the longest length so numeric names sort numerically: with
		// names 2 and 10, 02 comes before 10.
		shapes = shapes.OrderBy(t => t.name.PadLeft(maxlen, '0')).ToArray();

		foreach (UITexture tex in ObjManager.MiniGamesRefs.texScratches) {
			tex.material.SetTexture("_AlphaTex", null);
			// Toggling the widget off and on makes it redraw with the cleared mask.
			tex.enabled = !tex.enabled;
			tex.enabled = !tex.enabled;
		}
		scratchedObjs.Clear();
		ObjAnimator.instance.miniGameAnimator.ResetScratchPattern();
		ObjAnimator.instance.miniGameAnimator.isShowPattern = false;
		ObjManager.ToggleMiniGameBtn = true;
	}

	public void Reset() {
		shapes = null;
	}

	public void ScratchAll() {
		foreach (UITexture tex in ObjManager.MiniGamesRefs.texScratches) {
			ScratchIt(tex);
		}
	}

	public void ScratchIt(UITexture tex) {
		if (ScratchCardController.FreeScratcherCounts == 0)
			return;

		int indexOf = ObjManager.MiniGamesRefs.texScratches.FindIndex(t => t == tex);
		// Each tile index is recorded once, so repeated taps do not replay its animation.
		if (!scratchedObjs.Contains(indexOf)) {
			scratchedObjs.Add(indexOf);
			StartCoroutine(Scratcher(tex, scratchedObjs));
		}

		if (scratchedObjs.Count == 1) {
			ObjAnimator.instance.LockTab();
		}
	}

	IEnumerator Scratcher(UITexture tex, List<int> patternList) {
		int count = shapes.Length;
		AudioManager.instance.PlaySFX(SFXType.ScratchCard);
		// Spreads duration over all frames: 1.0 s across 20 frames waits 0.05 s for each.
		float waitTime = duration / shapes.Length;
		foreach (Texture shape in shapes) {
			tex.material.SetTexture("_AlphaTex", shape);
			tex.enabled = false;
			tex.enabled = true;
			if (count == 1) {
				AudioManager.instance.StopSFX(SFXType.ScratchCard);
			}
			yield return new WaitForSeconds(waitTime);
			// A tile hidden mid-animation ends the coroutine without showing the pattern or ending
			// the game.
			if (!tex.gameObject.activeInHierarchy) {
				yield break;
			}
			count--;
		}
		ObjAnimator.instance.miniGameAnimator.ShowScratchPattern(patternList);
		if (scratchedObjs.Count == 9) {
			ObjManager.MiniGamesRefs.scratchFoil.SetActive(false);
			ScratchCardController.instance.GameOver();
		}
	}

	Texture[] GetScratchShapes() {
		Texture[] textures = Resources.LoadAll<Texture>("Scratch");
		return textures;
	}
	#endregion

}
