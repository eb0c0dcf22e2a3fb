/*
 * Holds the data of an activation request (hardware, product, customer and licensing fields) and
 * moves it to and from XML with XmlSerializer. A request is built either from a hardware ID,
 * product name and version, which together make its RequestId, or from an existing ID. It can then
 * be written to a folder as RequestId.xml or to a stream, and a saved file can be loaded back with
 * ReadXML. Most string getters return an empty string in place of a stored null, so callers and
 * the serializer see empty values rather than null.
 */
namespace EVREDOR.COM.PL.Models
{
    using System;
    using System.IO;
    using System.Xml.Serialization;

    public class ActivationRequest
    {
        private string _serialNumber = string.Empty;
        private string xmlExtension = ".xml";
        private string _hardwareId = string.Empty;
        private string _requestId = string.Empty;
        private string _companyName = string.Empty;
        private string _customerFirstName = string.Empty;
        private string _customerLastName = string.Empty;
        private string _customerPhoneNumber = string.Empty;
        private string _customerEmail = string.Empty;
        private string _customerComments = string.Empty;
        private string _productName = string.Empty;
        private string _productVersion = string.Empty;
        private RequestType _requestType = RequestType.ACTIVATION_STANDALONE;
        private string _floaringLicenseServerURI = string.Empty;
        private string _deactivationCode = string.Empty;

        /// <summary>
        /// Unlike most string properties here, this one has no null guard, so a null that is set
        /// comes back as null.
        /// </summary>
        public string FloatingLicenseServerURI
        {
            get { return _floaringLicenseServerURI; }
            set { _floaringLicenseServerURI = value; }
        }
        public string SerialNumber { get { return _serialNumber == null ? string.Empty : _serialNumber; } set { _serialNumber = value; } }
        public string DeactivationCode
        {
            get { return _deactivationCode == null ? string.Empty : _deactivationCode; }
            set { _deactivationCode = value; }
        }
        public RequestType RequestType { get { return _requestType; } set { _requestType = value; } }
        public string HardwareId { get { return _hardwareId == null ? string.Empty : _hardwareId; } set { _hardwareId = value; } }
        public string RequestId { get { return _requestId == null ? string.Empty : _requestId; } set { _requestId = value; } }
        public string CompanyName { get { return _companyName == null ? string.Empty : _companyName; } set { _companyName = value; } }
        public string CustomerFirstName { get { return _customerFirstName == null ? string.Empty : _customerFirstName; } set { _customerFirstName = value; } }
        public string CustomerLastName { get { return _customerLastName == null ? string.Empty : _customerLastName; } set { _customerLastName = value; } }
        public string CustomerPhoneNumber { get { return _customerPhoneNumber == null ? string.Empty : _customerPhoneNumber; } set { _customerPhoneNumber = value; } }
        public string CustomerEmail { get { return _customerEmail == null ? string.Empty : _customerEmail; } set { _customerEmail = value; } }
        public string CustomerComments { get { return _customerComments == null ? string.Empty : _customerComments; } set { _customerComments = value; } }
        public string ProductName { get { return _productName == null ? string.Empty : _productName; } set { _productName = value; } }
        public string ProductVersion { get { return _productVersion == null ? string.Empty : _productVersion; } set { _productVersion = value; } }

        /// <summary>
        /// Only reachable inside the class, so other code must pass either hardware and product
        /// data or an ID.
        /// </summary>
        private ActivationRequest() { }

        /// <summary>
        /// The fields are assigned before SetRequestID runs because the ID is built from them; if
        /// the call came first, the ID would be just "__".
        /// </summary>
        public ActivationRequest(string hardwareID, string name, string version)
        {
            HardwareId = hardwareID;
            ProductName = name;
            ProductVersion = version;
            SetRequestID();
        }

        /// <summary>
        /// Only RequestId is set here; every other field keeps its initial value, for example
        /// RequestType stays ACTIVATION_STANDALONE.
        /// </summary>
        public ActivationRequest(string guid)
        {
            RequestId = guid;
        }
        // Writes the current activation request to a defined path.
        public void WriteXML(string destPath)
        {
            // The separator is a hard-coded backslash: destPath C:\req and RequestId ABC_Tool_2.1
            // give C:\req\ABC_Tool_2.1.xml, and a destPath that already ends in a backslash gets a
            // doubled one.
            string path = destPath + "\\" + RequestId + xmlExtension;
            var serializer = new XmlSerializer(typeof(ActivationRequest));
            StreamWriter writer = null;

            try
            {
                // Opens the file for writing and replaces any existing file with the same name.
                writer = new StreamWriter(path);
                serializer.Serialize(writer, this);
                writer.Close();
            }
            catch (Exception)
            {

            }
            finally
            {
                writer?.Close();
            }
        }
        
        //Writes the current activation request to a defined stream.
        public void WriteXML(Stream stream)
        {
            var serializer = new XmlSerializer(typeof(ActivationRequest));
            StreamWriter writer = null;

            try
            {
                // Closing this writer also closes the caller's stream, so the stream cannot be
                // used afterwards.
                writer = new StreamWriter(stream);
                serializer.Serialize(writer, this);
                writer.Close();
            }
            catch (Exception)
            {

            }
            finally
            {
                writer?.Close();
            }
        }

        // To read data from an Activation File (AR) that is generated by this software
        public static ActivationRequest ReadXML(string path)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(ActivationRequest));
            // FileMode.Open needs the file to exist; if it does not, FileStream throws and nothing
            // here catches it.
            FileStream reader = new FileStream(path, FileMode.Open);
            ActivationRequest request = (ActivationRequest)serializer.Deserialize(reader);
            reader.Close();
            return request;
        }

        //To set unique identifier for this request that is going to be seen in website to manage the request.
        public void SetRequestID()
        {
            // Joins the three values with underscores: hardware ABC, product Tool and version 2.1
            // give ABC_Tool_2.1, and the getters turn null parts into empty ones. The ID does not
            // update when those properties change later, so call this again after editing them.
            string del = "_";
            RequestId = string.Empty;
            RequestId += HardwareId;
            RequestId += del;
            RequestId += ProductName;
            RequestId += del;
            RequestId += ProductVersion;
        }
        public override string ToString()
        {
            // Returns the ID, so string formatting shows the request by its ID.
            return RequestId;
        }
    }
}
