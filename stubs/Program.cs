// Starts the stand-ins for the outside servers, for a try of the program: Kuler on port 8701,
// the Facebook Graph on 8702 and the version list on 8703, all on 127.0.0.1.
using System;

namespace Obrilia.Stubs
{
    static class Program
    {
        static void Main()
        {
            using (KulerStub kuler = new KulerStub(8701))
            using (GraphStub graph = new GraphStub(8702))
            using (VersionStub versions = new VersionStub(8703))
            {
                Console.WriteLine("Kuler RSS:     " + kuler.Url + "/rss");
                Console.WriteLine("Facebook Graph: " + graph.Url);
                Console.WriteLine("Version list:  " + versions.Url);
                Console.WriteLine("Press Enter to stop.");
                Console.ReadLine();
            }
        }
    }
}
