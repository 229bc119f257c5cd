/*
 * EventArgs carrying an integer message id, set after construction through msgId.
 */
using System;

public class MessageRecivedEventArgs : EventArgs
{
    public MessageRecivedEventArgs()
    { 
    }

    public int msgId { get; set; }
}
