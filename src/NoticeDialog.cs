/*
 * Fills a scrollable notice from DataConnectHandler, wraps the content to the drag area's width,
 * and raises the top snap point by offSet per added line, e.g. 4 lines at 0.5 put it 2 units above
 * the bottom one.
 */
using UnityEngine;

public class NoticeDialog : VerticalScroll {
    public TextMesh Title;
    public TextMesh Content;

    // Use this for initialization
    protected override void Start () {
        if (TopSnap == null)
        {
            TopSnap = transform.FindChild("Top Snap Point");
        }
        if (BottomSnap == null)
        {
            BottomSnap = transform.FindChild("Bottom Snap Point");
        }

        Title.text = DataConnectHandler.Instance.title;
        int addedLines = SetText(DataConnectHandler.Instance.content);
        TopSnap.transform.localPosition = BottomSnap.transform.localPosition + offSet * addedLines * Vector3.up;
	}
	
    /// <summary>
    /// Grows the text one character at a time and breaks the line before any character that would
    /// make the rendered width exceed DragArea; the text needs at least one character.
    /// </summary>
    int SetText(string text)
    {
        char[] chars = text.ToCharArray();
        string wrapped = " " + chars[0];
        int i = 1;
        int addedLines = 0;
        while (i < chars.Length)
        {
            Content.text = wrapped + chars[i];
            if (Content.renderer.bounds.size.x > DragArea.size.x)
            {
                wrapped += "\n";
                addedLines++;
            }
            wrapped += chars[i];
            i++;
        }
        Content.text = wrapped;
        return addedLines;
    }
}
