/*
 * Shows quest dialogue in a panel, typing one sentence at a time. StartDialogue toggles the panel
 * and queues sentences from the current Quest step. DisplayNextSentence advances until the step
 * reaches NeedQuest, and TypeSentence reveals one character per frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DialogueManager : MonoBehaviour
{
    public Text nameText;
    public Text dialogueText;
    public Animator animator;
	public Animator animQuest;

    private Queue<string> sentences;

	bool isActiveQuests;
	int currSentence;

    // Use this for initialization
    void Start()
    {
        sentences = new Queue<string>();

		isActiveQuests = false;

		currSentence = 0;

        if (ProtectedPrefs.GetInt("Quest") <= 0)
        {
            currSentence = 0;
            ProtectedPrefs.SetInt("NeedQuest", 5);
        }

		if (ProtectedPrefs.HasKey ("AnimQuest")) {
			animQuest.enabled = false;
		} else {
			animQuest.enabled = true;
		}
    }

    public void StartDialogue(Dialogue dialogue)
    {
		if (!isActiveQuests) {
			animator.SetBool ("IsOpen", true);
			nameText.text = Localization.GetText (dialogue.name);

			sentences.Clear ();

			// Step 4 replays from the first sentence. Reaching step 8 stores AnimQuest, which
			// makes the next Start disable animQuest.
			currSentence = ProtectedPrefs.GetInt ("Quest");

			if (currSentence == 4) {
				currSentence = 0;
			}

            if (currSentence == 8)
            {
                ProtectedPrefs.SetInt("AnimQuest", 0);
            }

			// Sentence keys are read up to index 28, so dialogue.sentences needs at least 29
			// entries.
			for (int i = currSentence; i < 29; i++) {
                sentences.Enqueue (Localization.GetText(dialogue.sentences[i]));
            }

            DisplayNextSentence();

			isActiveQuests = true;
		} else {
			EndDialogue ();
		}
    }

    public void DisplayNextSentence()
    {
        // currSentence counts up from the starting step as sentences are shown. With Quest 5 and
        // NeedQuest 8, sentences 5, 6 and 7 show and the next call closes the panel.
        if (sentences.Count == 0 || currSentence == ProtectedPrefs.GetInt("NeedQuest")) 
        {
			EndDialogue();
            return;
        }

		AudiosManager.instance.PlayingSound ("Write");
		
        string sentence = sentences.Dequeue();
        // Stops the previous sentence's typing so two coroutines do not write the label at once.
        StopAllCoroutines();
        StartCoroutine(TypeSentence(sentence));
    }

    IEnumerator TypeSentence(string sentence)
    {
		currSentence++;

        dialogueText.text = string.Empty;
        foreach (char letter in sentence.ToCharArray())
        {
            dialogueText.text += letter;
            yield return null;
        }
    }

    public void EndDialogue()
    {
        animator.SetBool("IsOpen", false);

		isActiveQuests = false;

		currSentence = 0;
    }
}
