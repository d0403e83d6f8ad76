/*
 * Caches the scene's DialogueManager on Awake and hands it this trigger's Dialogue when triggered.
 */
using UnityEngine;

public class DialogueTrigger : MonoBehaviour {
	public Dialogue dialogue;
	DialogueManager dm;
	public static DialogueTrigger instance;
	private void Awake() {
		instance = this;
		dm = FindObjectOfType<DialogueManager> ();
	}

	public void TriggerDialogue() {
		dm.StartDialogue (dialogue);
	}
}
