/*
 * Event arguments carrying an order serial string exactly as given.
 */
using System;

public class GetOrderSerialResponse : EventArgs
{
    public string m_szOrderSerial;
    public GetOrderSerialResponse(string _oSerial)
    {
        m_szOrderSerial = _oSerial;
    }
}
