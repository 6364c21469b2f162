/*
 * MD5 helper producing a 32-character uppercase hex digest of a string's UTF-8 bytes.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class Utils {
    /// <summary>
    /// 返回一个32位的密文-大写
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static string GetMD5(string str) {
        //获取实例
        MD5 md5 = MD5.Create();
        return GetbyteToString(md5.ComputeHash(Encoding.UTF8.GetBytes(str))).ToUpper();
    }

    static string GetbyteToString(byte[] data) {
        StringBuilder stringBuilder = new StringBuilder();

        for (int i = 0; i < data.Length; i++) {
            // "x2" gives two lowercase hex digits per byte, e.g. 10 becomes "0a", so the 16-byte
            // MD5 hash becomes 32 characters before GetMD5 uppercases them.
            stringBuilder.Append(data[i].ToString("x2"));
        }
        return stringBuilder.ToString();
    }
}
