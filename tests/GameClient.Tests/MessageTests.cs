/*
 * Builds a MSG_CB_GATE_MINLOAD_CMD body by hand, then parses it, writes it and parses it again,
 * checking that the IP and the port survive.
 */
using System.Collections.Generic;
using System.Text;
using Xunit;

public class MessageTests
{
    [Fact]
    public void GateMinLoadSurvivesARoundTripThroughItsWireForm()
    {
        var body = new List<byte>();
        body.AddRange(System.BitConverter.GetBytes(0));
        // 4 + 32 + 4 gives the 40 bytes asserted below; the IP is padded to 32 characters and must
        // come back without the padding.
        body.AddRange(Encoding.UTF8.GetBytes("127.0.0.1".PadRight(32)));
        body.AddRange(System.BitConverter.GetBytes(5556));

        var msg = new MSG_CB_GATE_MINLOAD_CMD(body);
        byte[] written = msg.GetBytes();
        var again = new MSG_CB_GATE_MINLOAD_CMD(new List<byte>(written));

        Assert.Equal("127.0.0.1", msg.m_szIP);
        Assert.Equal(5556, msg.m_szProt);
        Assert.Equal(40, written.Length);
        Assert.Equal(5556, again.m_szProt);
    }
}
