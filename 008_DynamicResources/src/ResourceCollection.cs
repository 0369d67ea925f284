/*
 * The stored set of resources, whose timestamp decides whether a download replaces it.
 */
using System;
using System.Collections.Generic;

namespace DynamicResources
{
    public class ResourceCollection
    {
        public DateTime Timestamp = DateTime.MinValue;

        public List<Resource> Resources = new List<Resource>();
    }
}
