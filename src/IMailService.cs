[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
[System.ServiceModel.ServiceContractAttribute(ConfigurationName="IMailService")]
public interface IMailService
{
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMailService/SendAttachments", ReplyAction="http://tempuri.org/IMailService/SendAttachmentsResponse")]
    void SendAttachments(System.Collections.Generic.Dictionary<string, byte[]> dicData, string mailContent, string Terminal);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMailService/SendFeaturesToFriend", ReplyAction="http://tempuri.org/IMailService/SendFeaturesToFriendResponse")]
    void SendFeaturesToFriend(string[] emailId, string senderName, string senderEmailId);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMailService/SendFeaturesToFriendNew", ReplyAction="http://tempuri.org/IMailService/SendFeaturesToFriendNewResponse")]
    void SendFeaturesToFriendNew(string[] emailId, string senderName, string senderEmailId, string Version);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMailService/SendAPChangeDetails", ReplyAction="http://tempuri.org/IMailService/SendAPChangeDetailsResponse")]
    void SendAPChangeDetails(string apDetailsData);
}
