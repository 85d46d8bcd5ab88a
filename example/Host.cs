// Runs the example's commands in the engine's place (frames, taps, keys, screen size) and returns what each prints.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Host
{
    /// <summary>
    /// The first word picks the action and rest is everything after it, trimmed. Success returns an
    /// empty string and a refusal returns a message; a known word with unusable arguments falls
    /// through to the unknown-command message.
    /// </summary>
    public string Execute(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // rest keeps inner spaces, so a tap name such as Cell 3x4 arrives whole.
        var rest = line.Trim().Substring(words.Length > 0 ? words[0].Length : 0).Trim();
        switch (words.Length > 0 ? words[0] : "")
        {
            case "":
                return "";
            case "wait":
                if (float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds))
                {
                    // Steps 60 frames per second of waiting: wait 0.5 runs Math.Round(30) = 30
                    // frames. The loop stops early once the application asks to quit.
                    for (int i = (int)Math.Round(seconds * 60); i > 0 && !Application.quitRequested; i--) EngineHost.Step();
                    return "";
                }
                break;
            case "tap":
                return Tap(rest);
            case "key":
                // Enum.TryParse also accepts bare numbers, so IsDefined rejects a number that
                // names no KeyCode.
                if (Enum.TryParse(rest, true, out KeyCode key) && Enum.IsDefined(key))
                {
                    EngineHost.PressKey(key);
                    EngineHost.Step();
                    return "";
                }
                return "unknown key: " + rest;
            case "screen":
                // Exactly two integers must follow, width then height.
                if (words.Length == 3 && int.TryParse(words[1], out var width) && int.TryParse(words[2], out var height))
                {
                    EngineHost.SetScreen(width, height);
                    return "";
                }
                break;
            case "show":
                return Show();
        }
        return "unknown command: " + line.Trim();
    }

    static string Tap(string name)
    {
        // Several objects can share a name; only those with a Button count, and the first one
        // active in the hierarchy is tapped.
        var buttons = EngineHost.SceneObjects.Where(o => o.name == name).Select(o => o.GetComponent<Button>()).Where(b => b != null).ToList();
        if (buttons.Count == 0) return "unknown name: " + name;
        var button = buttons.FirstOrDefault(b => b.gameObject.activeInHierarchy);
        // The checks run in this order, so a hidden button reports not shown before covered or not
        // pressable.
        if (button == null) return name + " is not shown";
        if (IsCovered(button)) return name + " is covered by the dialog";
        if (!CanPress(button)) return name + " cannot be pressed";
        // The click listeners are invoked directly, with no pointer event.
        button.onClick.Invoke();
        return "";
    }

    static bool CanPress(Button button)
    {
        return button.interactable && button.enabled;
    }

    // While the dialog's parent is shown it covers the top bar and the board: only the buttons inside it can be tapped.
    static bool IsCovered(Component component)
    {
        var dialog = HF.GC.Find<DialogUI>();
        // With no dialog, or with its parent hidden, nothing is covered.
        if (dialog == null || !dialog.transform.parent.gameObject.activeInHierarchy) return false;
        // Walks up from the component; reaching the dialog's parent means the button lies inside
        // the dialog.
        for (var t = component.transform; t != null; t = t.parent)
            if (t == dialog.transform.parent) return false;
        return true;
    }

    // A button's name, with its sprite's name when it has one: the toggles and tabs show their state by it.
    static string Label(Button button)
    {
        var image = button.GetComponent<Image>();
        // A button whose Image shows the sprite MusicOn is labelled Music(MusicOn); a button with
        // no image or no sprite is labelled by its name alone.
        return button.name + (image != null && image.sprite ? "(" + image.sprite.name + ")" : "");
    }

    /// <summary>
    /// Lists, in order: active non-empty texts, the visible timer bars as percentages, the buttons
    /// outside the dialog's cover split by whether they can be pressed, and, while any cell is
    /// shown, the board.
    /// </summary>
    static string Show()
    {
        var text = new StringBuilder();
        var objects = EngineHost.SceneObjects.ToList();
        var texts = objects.Select(o => o.GetComponent<Text>()).Where(t => t != null).ToList();
        foreach (var t in texts.Where(t => t.isActiveAndEnabled && !string.IsNullOrEmpty(t.text)))
            text.AppendLine((texts.Count(o => o.name == t.name) > 1 ? t.transform.parent.name + "/" : "") + t.name + ": " + t.text);
        var ui = HF.GC.Find<PlaySceneUIObject>();
        if (ui != null)
            foreach (var bar in new[] { ui.timeImage, ui.timingImage }.Where(i => i.gameObject.activeInHierarchy))
                text.AppendLine(bar.name + ": " + Math.Round(bar.fillAmount * 100) + "%");
        // Board cells are named Cell and are left out here, since the board section shows them.
        var buttons = objects.Where(o => o.activeInHierarchy && !o.name.StartsWith("Cell ")).Select(o => o.GetComponent<Button>())
            .Where(b => b != null && !IsCovered(b)).ToList();
        text.AppendLine("buttons: " + string.Join(" ", buttons.Where(CanPress).Select(Label)));
        if (buttons.Any(b => !CanPress(b))) text.AppendLine("cannot press: " + string.Join(" ", buttons.Where(b => !CanPress(b)).Select(Label)));

        var cells = GridData.Instance.Cells;
        if (cells != null && cells.Cast<CellObject>().Any(c => c && c.gameObject.activeInHierarchy))
        {
            // A cell counts as selected while its background is one of the cell themes' disabled
            // sprites.
            var selected = GameData.SpriteAsset.cellThemes.Select(t => t.buttonSpriteState.disabledSprite).ToList();
            // An absent, hidden or iconless cell prints as a space and a dot; otherwise a space or
            // a > precedes the icon's sprite name, and a * follows while its DOTween animation
            // plays.
            Func<CellObject, string> tile = c => !c || !c.gameObject.activeInHierarchy || !c.icon.enabled || !c.icon.sprite ? " ."
                : (selected.Contains(c.bg.sprite) ? ">" : " ") + c.icon.sprite.name + (c.GetComponent<DOTweenAnimation>().isPlaying ? "*" : "");
            // The width is the longest tile without its * plus one, so a * takes up the padding
            // space: tiles " a" and ">b" give a width of 3.
            int width = cells.Cast<CellObject>().Max(c => tile(c).TrimEnd('*').Length) + 1;
            // In portrait GridCell lays x up the screen and y across it, so the board is drawn turned.
            int columns = cells.GetLength(0), rows = cells.GetLength(1);
            // The first and last cells along x are compared: if they lie farther apart in y than
            // in x, x runs up the screen.
            var step = cells[columns - 1, 0].RectTran.anchoredPosition - cells[0, 0].RectTran.anchoredPosition;
            bool turned = Math.Abs(step.y) > Math.Abs(step.x);
            Func<int, int, CellObject> at = (row, column) => turned ? cells[row, column] : cells[column, row];
            // After the swap, rows and columns are counted as they appear on screen.
            if (turned) (rows, columns) = (columns, rows);
            text.AppendLine("cell size: " + cells[0, 0].RectTran.sizeDelta.x);
            text.AppendLine("board (tap \"Cell XxY\": " + (turned ? "X is the row at the left, Y the column below" : "X is the column below, Y the row at the left")
                + "; > selected, * hinted):");
            // Rows print from the top down, so row 0 is at the bottom; each line starts with its
            // number right-aligned in two places, as in " 3 |".
            for (int row = rows - 1; row >= 0; row--)
                text.AppendLine(string.Format("{0,2} |", row) + string.Join("", Enumerable.Range(0, columns).Select(column => tile(at(row, column)).PadRight(width))).TrimEnd());
            // The five spaces pass the four-character row label and the tile's marker space, so
            // each column number lines up under the first letter of its tiles.
            text.AppendLine("     " + string.Join("", Enumerable.Range(0, columns).Select(column => column.ToString().PadRight(width))).TrimEnd());
        }
        return text.ToString().TrimEnd();
    }
}
