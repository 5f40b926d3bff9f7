/*
 * Fetches about-page data for a template path and a name through one shared data-access object.
 */
using DRALEVIA.Model;
using DRALEVIA.DBFactory;
using DRALEVIA.IDateAccess;

namespace DRALEVIA.Business
{
    public class ShopAbout
    {
        private static readonly IShopAbout isa = DataAccess.CreateShopAbout();

        public ShopAboutInfo GetItem(string temppath, string name)
        {
            return isa.GetItem(temppath, name);
        }
    }
}
