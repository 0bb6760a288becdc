// Stand-in for the NativeShare plugin: Share logs what would be shared.
using System.Collections.Generic;
using UnityEngine;

public class NativeShare
{
    private readonly List<string> _files = new List<string>();
    private string _subject;
    private string _title;
    private string _text;

    public NativeShare SetSubject(string subject)
    {
        _subject = subject;
        return this;
    }

    public NativeShare SetTitle(string title)
    {
        _title = title;
        return this;
    }

    public NativeShare SetText(string text)
    {
        _text = text;
        return this;
    }

    /// <summary>
    /// Any path is kept here, while the plugin checks that the file exists.
    /// </summary>
    public NativeShare AddFile(string filePath)
    {
        _files.Add(filePath);
        return this;
    }

    public void Share()
    {
        Debug.Log($"NativeShare: subject '{_subject}', title '{_title}', text '{_text}', files [{string.Join(", ", _files)}]");
    }
}
