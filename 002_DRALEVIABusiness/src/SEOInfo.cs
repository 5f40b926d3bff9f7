/*
 * Business wrapper for per-module SEO records; each method checks its argument before it delegates
 * to the factory-made data-access object.
 */
using System;

using DRALEVIA.Model;
using DRALEVIA.DBFactory;
using DRALEVIA.IDateAccess;

namespace DRALEVIA.Business
{
    public class SEOInfo
    {
        private static ISEOInfo isi = DataAccess.CreateSEOInfo();

        public int Insert(SEOInfoInfo seii)
        {
            // A null record returns -2 and never reaches the data layer.
            if (object.Equals(null,seii))
            {
                return -2;
            }
            return isi.Insert(seii);
        }

        public int Update(SEOInfoInfo seii)
        {
            if (object.Equals(null,seii))
            {
                return -2;
            }
            return isi.Update(seii);
        }

        public SEOInfoInfo GetItem(string moduleName)
        {
            SEOInfoInfo seii = null;
            // An empty module name returns null with no lookup.
            if (string.IsNullOrEmpty(moduleName))
            {
                return seii;
            }
            return isi.GetItem(moduleName);
        }
    }
}
