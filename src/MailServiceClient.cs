using System.Diagnostics;


[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
public class MailServiceClient :
        System.ServiceModel.ClientBase<IMailService>, IMailService {
    
    public MailServiceClient() {
    }
    
    public MailServiceClient(string endpointConfigurationName) : 
            base(endpointConfigurationName) {
    }
    
    public MailServiceClient(string endpointConfigurationName, string remoteAddress) : 
            base(endpointConfigurationName, remoteAddress) {
    }
    
    public MailServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(endpointConfigurationName, remoteAddress) {
    }
    
    public MailServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(binding, remoteAddress) {
    }
    
    public void SendAttachments(System.Collections.Generic.Dictionary<string, byte[]> dicData, string mailContent, string Terminal) {
        base.Channel.SendAttachments(dicData, mailContent, Terminal);
    }
    
    public void SendAPChangeDetails(string apDetailsData) {
        base.Channel.SendAPChangeDetails(apDetailsData);
    }
    
    public void SendFeaturesToFriend(string[] emailId, string senderName, string senderEmailId) {
        base.Channel.SendFeaturesToFriend(emailId, senderName, senderEmailId);
    }
    
    public void SendFeaturesToFriendNew(string[] emailId, string senderName, string senderEmailId, string Version) {
        base.Channel.SendFeaturesToFriendNew(emailId, senderName, senderEmailId, Version);
    }
}
