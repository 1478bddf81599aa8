// Stand-in for the server that lists the latest version of each program: it answers
// ?uid=&pid=&vid= with the Name=a.b.c.d lines of its version list, and keeps each query asked.
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net;

namespace Obrilia.Stubs
{
    public class VersionStub : StubServer
    {
        private string versionsFile;

        public List<NameValueCollection> Queries { get; private set; }

        public VersionStub(int port, string versionsFile = "versions.txt") : base(port)
        {
            this.versionsFile = versionsFile;
            Queries = new List<NameValueCollection>();
        }

        protected override void Handle(HttpListenerContext context)
        {
            Queries.Add(context.Request.QueryString);
            if (string.IsNullOrEmpty(context.Request.QueryString["pid"]))
            {
                Reply(context, 400, "text/plain", "A program id (pid) is required");
                return;
            }
            // The list is read for each query, so it can change while the stand-in runs
            Reply(context, 200, "text/plain", string.Join("\r\n", DataLines(versionsFile)));
        }
    }
}
