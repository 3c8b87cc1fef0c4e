/*
 * Client-side SOAP proxy that turns each local call into a document/literal request to one web
 * service endpoint and unpacks the reply. Every operation comes in three forms: a blocking method
 * that calls Invoke, a Begin method that starts the same exchange with BeginInvoke and returns an
 * IAsyncResult, and an End method that takes that IAsyncResult and yields the result. Only the
 * blocking method carries the SoapDocumentMethod attribute; the Begin and End pair reach that
 * metadata through the shared operation name string, so all three must stay in step. Replies
 * arrive as an object array whose first element holds the return value.
 */
namespace Chopin.Service {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    using Chopin.Common;
    
    
    /// <summary>
    /// DebuggerStepThrough makes the debugger step over these proxy methods and DesignerCategory
    /// "code" keeps the class out of a design view; the binding attribute names the SOAP binding
    /// and the XML namespace its messages use.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ChopinServiceSoap", Namespace="http://www.sheet-exchange.example/")]
    public class ChopinService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Url is a public property of the base class, so callers can repoint the proxy after
        /// construction; each call posts to whatever Url holds at that moment.
        /// </summary>
        public ChopinService() {
            this.Url = "http://192.168.0.1:2005/ChopinService.asmx";
        }
        
        /// <summary>
        /// The attribute supplies the SOAPAction value and the request and response namespaces;
        /// Wrapped style puts the parameters inside one element named after the operation, and
        /// Literal use writes them by their XML schema with no SOAP encoding.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.sheet-exchange.example/AddSheetRequest", RequestNamespace="http://www.sheet-exchange.example/", ResponseNamespace="http://www.sheet-exchange.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void AddSheetRequest(Chopin.Common.SheetRequest request) {
            // Invoke finds this method on the proxy class by the name string, serializes the array
            // elements in order as the wrapped parameters and blocks until the reply comes; a
            // server fault surfaces as a thrown SoapException. With no return value the result
            // array is ignored.
            this.Invoke("AddSheetRequest", new object[] {
                        request});
        }
        
        /// <summary>
        /// Starts the same exchange without blocking; callback runs when the reply arrives, and
        /// asyncState comes back through the returned IAsyncResult's AsyncState.
        /// </summary>
        public System.IAsyncResult BeginAddSheetRequest(Chopin.Common.SheetRequest request, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AddSheetRequest", new object[] {
                        request}, callback, asyncState);
        }
        
        /// <summary>
        /// Must receive the IAsyncResult from BeginAddSheetRequest; EndInvoke waits if the exchange
        /// is still running and rethrows any error it raised.
        /// </summary>
        public void EndAddSheetRequest(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.sheet-exchange.example/AddSheetResponse", RequestNamespace="http://www.sheet-exchange.example/", ResponseNamespace="http://www.sheet-exchange.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void AddSheetResponse(int request, System.Guid peer, Chopin.Common.SheetResponseStatus response) {
            // The three arguments go in declaration order, int, Guid, SheetResponseStatus, each as
            // a child element of the wrapped operation element.
            this.Invoke("AddSheetResponse", new object[] {
                        request,
                        peer,
                        response});
        }
        
        public System.IAsyncResult BeginAddSheetResponse(int request, System.Guid peer, Chopin.Common.SheetResponseStatus response, System.AsyncCallback callback, object asyncState) {
            // This array must list the same three values in the same order as AddSheetResponse,
            // since both are matched to the attributed method's parameters by position.
            return this.BeginInvoke("AddSheetResponse", new object[] {
                        request,
                        peer,
                        response}, callback, asyncState);
        }
        
        /// <summary>
        /// A void operation, so only completion or an exception reaches the caller.
        /// </summary>
        public void EndAddSheetResponse(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.sheet-exchange.example/Connect", RequestNamespace="http://www.sheet-exchange.example/", ResponseNamespace="http://www.sheet-exchange.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void Connect(Chopin.Common.Peer peer) {
            // The Peer object is written by XmlSerializer, so only its public read-write fields
            // and properties reach the server.
            this.Invoke("Connect", new object[] {
                        peer});
        }
        
        public System.IAsyncResult BeginConnect(Chopin.Common.Peer peer, System.AsyncCallback callback, object asyncState) {
            // Returns at once; the Peer is serialized when the request is sent, so changing it
            // before completion is not a safe way to alter the call.
            return this.BeginInvoke("Connect", new object[] {
                        peer}, callback, asyncState);
        }
        
        public void EndConnect(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.sheet-exchange.example/Disconnect", RequestNamespace="http://www.sheet-exchange.example/", ResponseNamespace="http://www.sheet-exchange.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void Disconnect(System.Guid peerID) {
            // Unlike Connect and Refresh, which send the whole Peer, this sends only the Guid.
            this.Invoke("Disconnect", new object[] {
                        peerID});
        }
        
        public System.IAsyncResult BeginDisconnect(System.Guid peerID, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("Disconnect", new object[] {
                        peerID}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the Disconnect exchange; there is no result to return.
        /// </summary>
        public void EndDisconnect(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.sheet-exchange.example/GetCredit", RequestNamespace="http://www.sheet-exchange.example/", ResponseNamespace="http://www.sheet-exchange.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetCredit(System.Guid peerID) {
            // Element 0 of the results holds the return value boxed as object; the (int) cast
            // unboxes it.
            object[] results = this.Invoke("GetCredit", new object[] {
                        peerID});
            return ((int)(results[0]));
        }
        
        public System.IAsyncResult BeginGetCredit(System.Guid peerID, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetCredit", new object[] {
                        peerID}, callback, asyncState);
        }
        
        /// <summary>
        /// Repeats the unboxing done in GetCredit, so a change to the return type must be made in
        /// both methods.
        /// </summary>
        public int EndGetCredit(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.sheet-exchange.example/GetReceivedSheetRequests", RequestNamespace="http://www.sheet-exchange.example/", ResponseNamespace="http://www.sheet-exchange.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Chopin.Common.SheetRequest[] GetReceivedSheetRequests(System.Guid peer) {
            // Casting a null results[0] gives a null array without an exception, so callers should
            // expect null as well as an empty array.
            object[] results = this.Invoke("GetReceivedSheetRequests", new object[] {
                        peer});
            return ((Chopin.Common.SheetRequest[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetReceivedSheetRequests(System.Guid peer, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetReceivedSheetRequests", new object[] {
                        peer}, callback, asyncState);
        }
        
        public Chopin.Common.SheetRequest[] EndGetReceivedSheetRequests(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Chopin.Common.SheetRequest[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.sheet-exchange.example/GetRespondedSheetRequests", RequestNamespace="http://www.sheet-exchange.example/", ResponseNamespace="http://www.sheet-exchange.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Chopin.Common.SheetRequest[] GetRespondedSheetRequests(System.Guid peer) {
            // Same shape as GetReceivedSheetRequests; only the operation name string differs, and
            // that string alone selects the server method and the attribute used.
            object[] results = this.Invoke("GetRespondedSheetRequests", new object[] {
                        peer});
            return ((Chopin.Common.SheetRequest[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetRespondedSheetRequests(System.Guid peer, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetRespondedSheetRequests", new object[] {
                        peer}, callback, asyncState);
        }
        
        public Chopin.Common.SheetRequest[] EndGetRespondedSheetRequests(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Chopin.Common.SheetRequest[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.sheet-exchange.example/GetSentSheetRequests", RequestNamespace="http://www.sheet-exchange.example/", ResponseNamespace="http://www.sheet-exchange.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Chopin.Common.SheetRequest[] GetSentSheetRequests(System.Guid peer) {
            // A third method with this shape; the cast to SheetRequest[] is repeated in
            // EndGetSentSheetRequests.
            object[] results = this.Invoke("GetSentSheetRequests", new object[] {
                        peer});
            return ((Chopin.Common.SheetRequest[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetSentSheetRequests(System.Guid peer, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetSentSheetRequests", new object[] {
                        peer}, callback, asyncState);
        }
        
        public Chopin.Common.SheetRequest[] EndGetSentSheetRequests(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Chopin.Common.SheetRequest[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.sheet-exchange.example/GetSharedSheetsHash", RequestNamespace="http://www.sheet-exchange.example/", ResponseNamespace="http://www.sheet-exchange.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetSharedSheetsHash(System.Guid peer) {
            // The hash string comes back as the server sent it; the proxy neither computes nor
            // compares it.
            object[] results = this.Invoke("GetSharedSheetsHash", new object[] {
                        peer});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginGetSharedSheetsHash(System.Guid peer, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetSharedSheetsHash", new object[] {
                        peer}, callback, asyncState);
        }
        
        public string EndGetSharedSheetsHash(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.sheet-exchange.example/GetStatistics", RequestNamespace="http://www.sheet-exchange.example/", ResponseNamespace="http://www.sheet-exchange.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Chopin.Common.Statistics GetStatistics() {
            // An empty array, not null, is passed because the operation takes no parameters; its
            // length must equal the attributed method's parameter count.
            object[] results = this.Invoke("GetStatistics", new object[0]);
            return ((Chopin.Common.Statistics)(results[0]));
        }
        
        /// <summary>
        /// Only the callback and state are needed since the operation has no arguments.
        /// </summary>
        public System.IAsyncResult BeginGetStatistics(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetStatistics", new object[0], callback, asyncState);
        }
        
        public Chopin.Common.Statistics EndGetStatistics(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Chopin.Common.Statistics)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.sheet-exchange.example/GetVersionPolicy", RequestNamespace="http://www.sheet-exchange.example/", ResponseNamespace="http://www.sheet-exchange.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Chopin.Common.VersionPolicy GetVersionPolicy() {
            // XmlSerializer builds a new VersionPolicy from each reply, so repeated calls return
            // distinct objects.
            object[] results = this.Invoke("GetVersionPolicy", new object[0]);
            return ((Chopin.Common.VersionPolicy)(results[0]));
        }
        
        public System.IAsyncResult BeginGetVersionPolicy(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetVersionPolicy", new object[0], callback, asyncState);
        }
        
        public Chopin.Common.VersionPolicy EndGetVersionPolicy(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Chopin.Common.VersionPolicy)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.sheet-exchange.example/PublishSheets", RequestNamespace="http://www.sheet-exchange.example/", ResponseNamespace="http://www.sheet-exchange.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void PublishSheets(Chopin.Common.SheetWrapper[] sheets, System.Guid peerID) {
            // The SheetWrapper array goes first and the peer Guid second, matching the signature;
            // the whole array is serialized into one request, so its length sets the message size.
            this.Invoke("PublishSheets", new object[] {
                        sheets,
                        peerID});
        }
        
        public System.IAsyncResult BeginPublishSheets(Chopin.Common.SheetWrapper[] sheets, System.Guid peerID, System.AsyncCallback callback, object asyncState) {
            // Keep this argument order in step with PublishSheets, or the values would be sent
            // under the wrong parameter names.
            return this.BeginInvoke("PublishSheets", new object[] {
                        sheets,
                        peerID}, callback, asyncState);
        }
        
        public void EndPublishSheets(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.sheet-exchange.example/Refresh", RequestNamespace="http://www.sheet-exchange.example/", ResponseNamespace="http://www.sheet-exchange.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void Refresh(Chopin.Common.Peer peer) {
            // Sends the whole Peer, as Connect does, but under the Refresh operation name.
            this.Invoke("Refresh", new object[] {
                        peer});
        }
        
        public System.IAsyncResult BeginRefresh(Chopin.Common.Peer peer, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("Refresh", new object[] {
                        peer}, callback, asyncState);
        }
        
        public void EndRefresh(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.sheet-exchange.example/RegisterMember", RequestNamespace="http://www.sheet-exchange.example/", ResponseNamespace="http://www.sheet-exchange.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool RegisterMember(string serialNumber, string fullName, string eMail, string whereHeardAboutChopin, string suggestions, string version, System.Guid peer) {
            // The seven arguments are serialized in declaration order; six are strings, so a call
            // that swaps two of them still compiles yet sends each value under the other's element
            // name.
            object[] results = this.Invoke("RegisterMember", new object[] {
                        serialNumber,
                        fullName,
                        eMail,
                        whereHeardAboutChopin,
                        suggestions,
                        version,
                        peer});
            // The bool result is unboxed from element 0 of the reply.
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginRegisterMember(string serialNumber, string fullName, string eMail, string whereHeardAboutChopin, string suggestions, string version, System.Guid peer, System.AsyncCallback callback, object asyncState) {
            // Must list the same seven values in the same order as RegisterMember.
            return this.BeginInvoke("RegisterMember", new object[] {
                        serialNumber,
                        fullName,
                        eMail,
                        whereHeardAboutChopin,
                        suggestions,
                        version,
                        peer}, callback, asyncState);
        }
        
        public bool EndRegisterMember(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.sheet-exchange.example/Search", RequestNamespace="http://www.sheet-exchange.example/", ResponseNamespace="http://www.sheet-exchange.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Chopin.Common.SheetWrapper[] Search(Chopin.Common.SearchFilter filter) {
            // The SearchFilter travels as one element and the reply's SheetWrapper array is cast
            // back, with a null result passed through as null.
            object[] results = this.Invoke("Search", new object[] {
                        filter});
            return ((Chopin.Common.SheetWrapper[])(results[0]));
        }
        
        public System.IAsyncResult BeginSearch(Chopin.Common.SearchFilter filter, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("Search", new object[] {
                        filter}, callback, asyncState);
        }
        
        public Chopin.Common.SheetWrapper[] EndSearch(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Chopin.Common.SheetWrapper[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.sheet-exchange.example/UpdatePeerSheetsHash", RequestNamespace="http://www.sheet-exchange.example/", ResponseNamespace="http://www.sheet-exchange.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void UpdatePeerSheetsHash(System.Guid peer, string hash) {
            // Sends the peer Guid and the hash string unchanged; nothing here computes or checks
            // the hash.
            this.Invoke("UpdatePeerSheetsHash", new object[] {
                        peer,
                        hash});
        }
        
        public System.IAsyncResult BeginUpdatePeerSheetsHash(System.Guid peer, string hash, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UpdatePeerSheetsHash", new object[] {
                        peer,
                        hash}, callback, asyncState);
        }
        
        public void EndUpdatePeerSheetsHash(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.sheet-exchange.example/UpdateSheetRequest", RequestNamespace="http://www.sheet-exchange.example/", ResponseNamespace="http://www.sheet-exchange.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void UpdateSheetRequest(int request, Chopin.Common.SheetRequestStatus status) {
            // Like AddSheetResponse it takes an int named request, here paired with a
            // SheetRequestStatus.
            this.Invoke("UpdateSheetRequest", new object[] {
                        request,
                        status});
        }
        
        public System.IAsyncResult BeginUpdateSheetRequest(int request, Chopin.Common.SheetRequestStatus status, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UpdateSheetRequest", new object[] {
                        request,
                        status}, callback, asyncState);
        }
        
        /// <summary>
        /// As with the other void operations' End methods, the result array is discarded and only
        /// exceptions reach the caller.
        /// </summary>
        public void EndUpdateSheetRequest(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
    }
}
