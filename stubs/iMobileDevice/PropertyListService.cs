// Stand-in for iMobileDevice-net's PropertyListService API (see LibiMobileDevice.cs), speaking for
// the device's MCInstall service: SetCloudConfiguration writes each key of CloudConfiguration into
// the device's file as CloudConfiguration/<key>=<value> and answers Status "Acknowledged"; any other
// request answers Status "Error".
using System;
using System.Collections.Generic;
using iMobileDevice.iDevice;
using iMobileDevice.Lockdown;
using iMobileDevice.Plist;

namespace iMobileDevice.PropertyListService
{
    public enum PropertyListServiceError
    {
        Success = 0,
        UnknownError = -256
    }

    public static class PropertyListServiceErrorExtensions
    {
        public static void ThrowOnError(this PropertyListServiceError value)
        {
            if (value != PropertyListServiceError.Success)
            {
                throw new InvalidOperationException("Property list service error: " + value);
            }
        }
    }

    public class PropertyListServiceClientHandle : IDisposable
    {
        internal PropertyListServiceClientHandle(string udid)
        {
            Udid = udid;
        }

        internal string Udid { get; }

        // The answer to the last request, which the next receive returns.
        internal PlistHandle Reply { get; set; }

        public void Dispose()
        {
        }
    }

    public class PropertyListServiceApi
    {
        public PropertyListServiceError property_list_service_client_new(iDeviceHandle device, LockdownServiceDescriptorHandle service, out PropertyListServiceClientHandle client)
        {
            client = new PropertyListServiceClientHandle(device.Udid);
            return PropertyListServiceError.Success;
        }

        /// <summary>
        /// The real call only transmits the plist. This stub plays the device, writing the device
        /// file and preparing the reply.
        /// </summary>
        public PropertyListServiceError property_list_service_send_xml_plist(PropertyListServiceClientHandle client, PlistHandle plist)
        {
            PlistHandle requestType, configuration;
            var status = "Error";
            if (plist.Items.TryGetValue("RequestType", out requestType) && requestType.Value as string == "SetCloudConfiguration"
                && plist.Items.TryGetValue("CloudConfiguration", out configuration))
            {
                foreach (var item in configuration.Items)
                {
                    var value = item.Value.Value is bool ? item.Value.Value.ToString().ToLowerInvariant() : (string)item.Value.Value;
                    DeviceFiles.Write(client.Udid, "CloudConfiguration/" + item.Key, value);
                }
                status = "Acknowledged";
            }
            client.Reply = new PlistHandle(new Dictionary<string, PlistHandle> { { "Status", new PlistHandle(status) } });
            return PropertyListServiceError.Success;
        }

        /// <summary>
        /// This returns the stored reply instead of reading from a connection, as the real call
        /// does.
        /// </summary>
        public PropertyListServiceError property_list_service_receive_plist(PropertyListServiceClientHandle client, out PlistHandle plist)
        {
            plist = client.Reply;
            return plist == null ? PropertyListServiceError.UnknownError : PropertyListServiceError.Success;
        }
    }
}
