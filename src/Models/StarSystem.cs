/*
 * Tracks which bodies of one system were scanned once (FSS) and scanned again (DSS), identifying
 * bodies only by Name.
 */
using System.Collections.Generic;
using System.Linq;

namespace Void_Buddy.Models
{
    public class StarSystem
    {
        public string Name { get; set; } = string.Empty;
        public string Address { get; set; } = string.Empty;
        public List<Body> FSSBodies { get; set; } = [];
        public List<Body> DSSBodies { get; set; } = [];

        /// <summary>
        /// The first scan of a name adds its Body to FSSBodies. A second scan moves the stored
        /// Body, not the new one, to DSSBodies. Any later scan changes nothing.
        /// </summary>
        public void ProcessScan(Scan _scan)
        {
            if (DSSBodies.Any(x => x.Name == _scan.Body.Name))
            {
                return;
            }

            if (FSSBodies.Any(x => x.Name == _scan.Body.Name))
            {
                Body _FSSBody = FSSBodies.First(x => x.Name == _scan.Body.Name);
                DSSBodies.Add(_FSSBody);
                FSSBodies.Remove(_FSSBody);
                return;
            }

            FSSBodies.Add(_scan.Body);

        }

        public bool IsFSSBody(Body _body)
        {
            return FSSBodies.Any(x => x.Name == _body.Name);
        }

        public bool IsDSSBody(Body _body)
        {
            return DSSBodies.Any(x => x.Name == _body.Name);
        }

    }
}
