/// <summary>
/// Each *_Req member is the category and each *_Rep member the reply number of one pair:
/// card sell (81,13) and PVE lineup save (83,3).
/// </summary>
public enum MessageID : byte
{
    ClientServerSell_ItemReq = 81,
    ServerClientSell_ItemRep = 13,
    ClientServerFormationSet_Req = 83,
    ServerClientFormationSet_Rep = 3,
}
