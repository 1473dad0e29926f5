/*
 * Request to store a map layer change, which ToEventContract converts into a
 * MapLayerEventContract. For Add events, credentials embedded in JsonData are lifted into
 * UserName, Password and PasswordSalt, with the password encrypted and removed from the JSON.
 */
using Common.Attributes.Validation;
using DomainServices.Contracts.Maps.Events;
using Common.Encryption;
using Common.Enums.EntityEnums;
using Common.Security;
using Newtonsoft.Json.Linq;
using System;

namespace DomainServices.Contracts.Maps.Operations;

public class StoreMapLayerOperationContract
{
    [TranslatedRequired]
    public Guid MapId { get; set; }
    [TranslatedRequired]
    public Guid ClientId { get; set; }
    public Guid? GroupId { get; set; }
    [TranslatedRequired]
    public string JsonData { get; set; }
    public string UserName { get; set; }
    public string Password { get; set; }
    public string PasswordSalt { get; set; }

    /// <summary>
    /// Changes this contract before copying it, since UserName, Password, PasswordSalt and JsonData
    /// may all be reassigned. A second call therefore finds no password in the JSON and keeps the
    /// earlier values, while other event types skip parsing and pass the current fields through.
    /// </summary>
    public MapLayerEventContract ToEventContract( MapEventType eventType, MapLayerType layerType)
    {
        if (eventType == MapEventType.Add)
        {
            // JsonData must hold a JSON object here, or JObject.Parse throws. For example,
            // {"url":"a","userName":"u","password":"p"} becomes {"url":"a","userName":"u"}, with
            // UserName set to "u" and Password set to the encrypted form; a missing or blank key
            // leaves the matching field as it was.
            JObject j = JObject.Parse(JsonData);
            if (j.ContainsKey("userName") && !String.IsNullOrWhiteSpace(j["userName"]?.ToString()))
                UserName = j["userName"].ToString();
            if (j.ContainsKey("password") && !String.IsNullOrWhiteSpace(j["password"]?.ToString()))
            {
                String pw = j["password"].ToString();
                String encPW = null;
                String salt = null;

                // The plain password is removed from JsonData once the separate fields are
                // set.
                EncryptResult encryptResult = RijndaelManagedEncryption.EncryptRijndael(pw);
                encPW = encryptResult.EncryptedValue;
                salt = encryptResult.Salt;
                Password = encPW;
                PasswordSalt = salt;
                j.Remove("password");
                JsonData = j.ToString(Newtonsoft.Json.Formatting.None);
            }
        }

        return new MapLayerEventContract()
        {
            MapId = MapId,
            JsonData = JsonData,
            ClientId = ClientId,
            EventType = eventType,
            LayerType = layerType,
            GroupId= GroupId,
            UserName = UserName,
            Password = Password,
            PasswordSalt = PasswordSalt
        };
    }
}
