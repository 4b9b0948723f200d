// Stands in for the NativeShare plugin (the phone's share sheet): prints the file, subject and
// text that it would share.
using System.Collections.Generic;
using UnityEngine;

public class NativeShare
{
    readonly List<string> files = new List<string>();
    string subject = string.Empty;
    string text = string.Empty;

    public NativeShare AddFile(string filePath)
    {
        files.Add(filePath);
        return this;
    }

    public NativeShare SetSubject(string subject)
    {
        this.subject = subject;
        return this;
    }

    public NativeShare SetText(string text)
    {
        this.text = text;
        return this;
    }

    public void Share()
    {
        Debug.Log("[Share] files: " + string.Join(", ", files) + " | subject: " + subject + " | text: " + text);
    }
}
