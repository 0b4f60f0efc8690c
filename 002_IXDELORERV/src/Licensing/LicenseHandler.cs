using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace IXDELOR.ERV.Licensing
{
    /// <summary>
    /// Identifies this copy and reads license files: Base64 text of a license's XML, signed with the
    /// licensor's key (an enveloped XML signature), checked against the certificate it is given.
    /// </summary>
    public static class LicenseHandler
    {
        /// <summary>
        /// A stable identifier of this copy on this machine, derived from the application name.
        /// </summary>
        public static string GenerateUID(string appName)
        {
            var source = $"{appName}|{Environment.MachineName}|{Environment.UserDomainName}";
            var hash = SHA256.HashData(Encoding.UTF8.GetBytes(source));
            var hex = Convert.ToHexString(hash, 0, 16);

            var uid = new StringBuilder();
            for (var i = 0; i < hex.Length; i += 4)
            {
                if (uid.Length > 0)
                {
                    uid.Append('-');
                }

                uid.Append(hex, i, 4);
            }

            return uid.ToString();
        }

        /// <summary>
        /// Returns the license when its signature verifies against the certificate, with the status
        /// of its own validation; otherwise null and a status other than Valid. Empty or unreadable
        /// certificate bytes verify nothing.
        /// </summary>
        public static LicenseBase ParseLicenseFromBASE64String(Type licenseObjType, string licenseString,
            byte[] certPubKeyData, out LicenseStatus licStatus, out string validationMsg)
        {
            licStatus = LicenseStatus.Undefined;
            validationMsg = string.Empty;

            if (string.IsNullOrWhiteSpace(licenseString))
            {
                licStatus = LicenseStatus.Cracked;
                validationMsg = "The license is empty.";
                return null;
            }

            try
            {
                using var certificate = X509CertificateLoader.LoadCertificate(certPubKeyData);
                using var publicKey = certificate.GetRSAPublicKey();

                var xmlDocument = new XmlDocument { PreserveWhitespace = true };
                xmlDocument.LoadXml(Encoding.UTF8.GetString(Convert.FromBase64String(licenseString.Trim())));

                var signatureElement = xmlDocument.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl);
                if (publicKey == null || signatureElement.Count != 1)
                {
                    licStatus = LicenseStatus.Cracked;
                    validationMsg = "The license is not signed.";
                    return null;
                }

                var signedXml = new SignedXml(xmlDocument);
                signedXml.LoadXml((XmlElement)signatureElement[0]);

                if (!signedXml.CheckSignature(publicKey))
                {
                    licStatus = LicenseStatus.Cracked;
                    validationMsg = "The license signature is not valid.";
                    return null;
                }

                xmlDocument.DocumentElement.RemoveChild(signatureElement[0]);

                LicenseBase license;
                using (var reader = new StringReader(xmlDocument.OuterXml))
                {
                    license = (LicenseBase)new XmlSerializer(licenseObjType).Deserialize(reader);
                }

                licStatus = license.DoExtraValidation(out validationMsg);
                return license;
            }
            catch (Exception ex) when (ex is CryptographicException || ex is FormatException ||
                                       ex is XmlException || ex is InvalidOperationException ||
                                       ex is ArgumentException)
            {
                licStatus = LicenseStatus.Invalid;
                validationMsg = "Invalid license";
                return null;
            }
        }
    }
}
