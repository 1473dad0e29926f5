/*
 * Declares the client contract for the core API: posting messages, sending sync data and posting
 * message status updates, each returning the raw HTTP response.
 */
using BraneMex.CXMobile.Services.CX5Api.Abstractions.Models;

namespace BraneMex.CXMobile.Services.CX5Api.Abstractions;

public interface ICxCoreService
{
    Task<HttpResponseMessage> SendMessage(PostMessageForm req);
    void InitializeEnv(string user, string token);
    (string, string) GetEnv();
    Task<HttpResponseMessage> SendSync(object data);
    Task<HttpResponseMessage> SendMsgStatusUpdate(PostMessageProcessingUpdate req);
}
