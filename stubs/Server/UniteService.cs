// Stands in for the Unite people service at /unite/people: it keeps the people it is sent, in
// memory, and answers them by ID. Every request must carry the token given at start
// (--unite-token T) as "Authorization: Bearer T", else 401.
//   PUT or POST /unite/people   JSON body: one person, or an array of people; a person is an object
//                               with a numeric "id" and any other members, e.g.
//                               {"id":12,"firstName":"Ann","lastName":"Lee","email":"ann@example.org"}
//                               Each is kept as sent (sent again, it replaces the one held).
//                               200 with {"saved":[12,..]}; 400 when the body is not such JSON.
//   GET /unite/people/{id}      200 with the person as held; 404 when none has that ID.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace StandIn
{
    public static class UniteService
    {
        private static readonly Dictionary<string, XElement> mPeople = new Dictionary<string, XElement>();

        public static void Handle(HttpListenerContext ctx)
        {
            string strToken;
            if (!Program.Options.TryGetValue("unite-token", out strToken) || ctx.Request.Headers["Authorization"] != "Bearer " + strToken)
            {
                Answer(ctx, 401, "{\"error\":\"Invalid token\"}");
                return;
            }
            string[] segments = ctx.Request.Url.AbsolutePath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (segments.Length < 2 || segments[1] != "people")
            {
                Answer(ctx, 404, "{\"error\":\"Not found\"}");
                return;
            }

            if (ctx.Request.HttpMethod == "GET")
            {
                XElement person;
                lock (mPeople)
                    mPeople.TryGetValue(segments.Length == 3 ? segments[2] : "", out person);
                if (person == null)
                    Answer(ctx, 404, "{\"error\":\"No person with that ID\"}");
                else
                    Answer(ctx, 200, Json(person));
                return;
            }

            // JSON read as XML: an object is <root type="object"> (<item type="object"> in an array),
            // each member an element of its name.
            XElement body;
            try
            {
                using (XmlDictionaryReader reader = JsonReaderWriterFactory.CreateJsonReader(ctx.Request.InputStream, XmlDictionaryReaderQuotas.Max))
                    body = XElement.Load(reader);
            }
            catch (Exception)
            {
                Answer(ctx, 400, "{\"error\":\"Body is not JSON\"}");
                return;
            }
            List<XElement> people = (string)body.Attribute("type") == "array" ? body.Elements("item").ToList() : new List<XElement> { body };
            long lngID;
            if (people.Any(p => (string)p.Attribute("type") != "object" || !long.TryParse((string)p.Element("id"), out lngID)))
            {
                Answer(ctx, 400, "{\"error\":\"Each person needs a numeric id\"}");
                return;
            }
            lock (mPeople)
                foreach (XElement person in people)
                    mPeople[(string)person.Element("id")] = new XElement("root", person.Attributes(), person.Elements());
            Answer(ctx, 200, "{\"saved\":[" + string.Join(",", people.Select(p => (string)p.Element("id"))) + "]}");
        }

        private static string Json(XElement person)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (XmlDictionaryWriter writer = JsonReaderWriterFactory.CreateJsonWriter(ms, Encoding.UTF8, false))
                    person.WriteTo(writer);
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }

        private static void Answer(HttpListenerContext ctx, int intStatus, string strJson)
        {
            byte[] bytAnswer = Encoding.UTF8.GetBytes(strJson);
            ctx.Response.StatusCode = intStatus;
            ctx.Response.ContentType = "application/json; charset=utf-8";
            ctx.Response.OutputStream.Write(bytAnswer, 0, bytAnswer.Length);
        }
    }
}
