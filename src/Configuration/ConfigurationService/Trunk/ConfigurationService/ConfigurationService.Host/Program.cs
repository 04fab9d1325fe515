/*
 * Hosts one configuration service instance, built from the "Configuration" connection string, in a
 * WCF ServiceHost, prints each endpoint address and serves until a console line is read.
 */
using System;
using System.Configuration;
using System.ServiceModel;
using System.ServiceModel.Description;

namespace ConfigurationService.Host
{
    public class Program
    {
        public static void Main()
        {
            string connectionString = ConfigurationManager.ConnectionStrings["Configuration"].ConnectionString;
            // The host gets a ready-made instance rather than a type, so every call reaches this
            // one object.
            ServiceHost host = new ServiceHost(new ServiceImplementation.ConfigurationService(connectionString));
            host.Open();
            foreach (ServiceEndpoint endpoint in host.Description.Endpoints)
            {
                Console.WriteLine("Listening at {0}", endpoint.Address);
            }
            Console.ReadLine();
            host.Close();
        }
    }
}
