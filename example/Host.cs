// Runs the example's commands in the engine's place (frames, taps, keys, screen size) and returns what each prints.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class Host
{
    public string Execute(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var rest = line.Trim().Substring(words.Length > 0 ? words[0].Length : 0).Trim();
        switch (words.Length > 0 ? words[0] : "")
        {
            case "":
                return "";
            case "wait":
                if (float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds))
                {
                    for (int i = (int)Math.Round(seconds * 60); i > 0 && !Application.quitRequested; i--) EngineHost.Step();
                    return "";
                }
                break;
            case "tap":
                return Tap(rest);
            case "key":
                if (Enum.TryParse(rest, true, out KeyCode key) && Enum.IsDefined(key))
                {
                    EngineHost.PressKey(key);
                    EngineHost.Step();
                    return "";
                }
                return "unknown key: " + rest;
            case "screen":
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
        var buttons = EngineHost.SceneObjects.Where(o => o.name == name).Select(o => o.GetComponent<Button>()).Where(b => b != null).ToList();
        if (buttons.Count == 0) return "unknown name: " + name;
        var button = buttons.FirstOrDefault(b => b.gameObject.activeInHierarchy);
        if (button == null) return name + " is not shown";
        if (!CanPress(button)) return name + " cannot be pressed";
        button.onClick.Invoke();
        return "";
    }

    static bool CanPress(Button button)
    {
        return button.interactable && button.enabled;
    }

    static string Show()
    {
        var text = new StringBuilder();
        var objects = EngineHost.SceneObjects.ToList();
        var texts = objects.Select(o => o.GetComponent<Text>()).Where(t => t != null).ToList();
        foreach (var t in texts.Where(t => t.isActiveAndEnabled && !string.IsNullOrEmpty(t.text)))
            text.AppendLine((texts.Count(o => o.name == t.name) > 1 ? t.transform.parent.name + "/" : "") + t.name + ": " + t.text);
        var buttons = objects.Where(o => o.activeInHierarchy && !o.name.StartsWith("Cell ")).Select(o => o.GetComponent<Button>()).Where(b => b != null).ToList();
        text.AppendLine("buttons: " + string.Join(" ", buttons.Where(CanPress).Select(b => b.name)));
        if (buttons.Any(b => !CanPress(b))) text.AppendLine("cannot press: " + string.Join(" ", buttons.Where(b => !CanPress(b)).Select(b => b.name)));

        var cells = GridData.Instance.Cells;
        if (cells != null && cells.Cast<CellObject>().Any(c => c && c.gameObject.activeInHierarchy))
        {
            Func<CellObject, string> tile = c => c && c.gameObject.activeInHierarchy && c.icon.enabled && c.icon.sprite ? c.icon.sprite.name : ".";
            int width = cells.Cast<CellObject>().Max(c => tile(c).Length);
            text.AppendLine("board (tap \"Cell XxY\"):");
            for (int y = cells.GetLength(1) - 1; y >= 0; y--)
                text.AppendLine(string.Format("{0,2} | ", y) + string.Join(" ", Enumerable.Range(0, cells.GetLength(0)).Select(x => tile(cells[x, y]).PadRight(width))).TrimEnd());
            text.AppendLine("     " + string.Join(" ", Enumerable.Range(0, cells.GetLength(0)).Select(x => x.ToString().PadRight(width))).TrimEnd());
        }
        return text.ToString().TrimEnd();
    }
}
