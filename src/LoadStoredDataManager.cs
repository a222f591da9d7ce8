/*
 * Turns an encrypted save file into a PlayerStoreData. It loads the gold and diamond backup,
 * decrypts the text and deserializes it as XML. On empty text or a deserialization error it
 * deletes the file and falls back to PlayerStoreData.Instance. A successful load goes through
 * setObsValue before it is returned.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// 读档：解密并反序列化存档文件。
/// </summary>
public static class LoadStoredDataManager
{
    public static PlayerStoreData DecryptAndDeserialize(string path)
    {
        // 金币钻石备份先读进来，LoadData 读档后拿它和存档比较
        PlayerStoreData.GetBackUpMoneyData();

        PlayerStoreData data = null;
        // ReadFile 解密失败时返回空字符串
        string xmlToken = CommonFunction.ReadFile(path);
        if (xmlToken != string.Empty)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(PlayerStoreData));
                using (StringReader reader = new StringReader(xmlToken))
                {
                    data = (PlayerStoreData)serializer.Deserialize(reader);
                }
            }
            catch (Exception e)
            {
                // The exception is only logged. data stays null, so the delete-and-restart branch
                // below handles this case too.
                Debug.Log(e.Message + "\n" + e.StackTrace);
            }
        }

        if (data == null)
        {
            // 和金币备份一样：读不出的存档删掉，重新开始。再取 Instance 时 LoadData 找不到存档，
            // 就新建一份初始存档并返回它。
            Debug.Log("解密存档出错，删除存档重新开始~~~ " + path);
            CommonFunction.deleteAppointFile(path);
            return PlayerStoreData.Instance;
        }

        // Gold、Diamond、Level 只读加密副本，读档后要从明文字段填进去
        PlayerStoreData.setObsValue(data);
        return data;
    }
}
