using System.Collections.Generic;

/// <summary>
/// Почта игры за антидот: сообщения, что пришли за игру. Сохраняется вместе с игрой
/// </summary>
public class MailBox
{
    private const char separator = '\n';
    private List<string> messages = new List<string>();

    public List<string> Messages
    {
        get { return messages; }
    }

    public void Add(string message)
    {
        messages.Add(message.Replace(separator, ' '));
    }

    public void LoadMailBox(string value)
    {
        messages = new List<string>();
        if (!string.IsNullOrEmpty(value))
            messages.AddRange(value.Split(separator));
    }

    public string GetSaveString()
    {
        return string.Join(separator.ToString(), messages.ToArray());
    }
}
