/*
 * Plays a named sound clip through HF.MA for each of four grid events: a found line, a failed
 * pair, a cell click and a shuffle.
 */
using UnityEngine;

public class GridSound : MonoBehaviour {

	void Awake()
    {
        HF.GE.AttachEvent("DidFoundLine", OnFoundLine);
        HF.GE.AttachEvent("DidNotFoundLine", OnNotFoundLine);
        HF.GE.AttachEvent("OnCellClicked", OnCellClicked);
        HF.GE.AttachEvent("DidShuffleGrid", OnDidShuffleGrid);
    }

    private void OnFoundLine(IEventArg arg)
    {
        // This shares "DidFoundLine" with GridRemover, so the sound plays as removal begins.
        HF.MA.Play("SuccessCouple");
    }

    private void OnNotFoundLine(IEventArg arg)
    {
        HF.MA.Play("FailCouple");
    }

    private void OnCellClicked(IEventArg arg)
    {
        HF.MA.Play("Choose");
    }

    private void OnDidShuffleGrid(IEventArg arg)
    {
        HF.MA.Play("Swap");
    }
}
