using RecipeDatabaseClient.Models;
using System;

namespace RecipeDatabaseClient.RecipePresentation
{
    public class SectionEntryInfo
    {
        private string _description;  
        private Uri _webShopUrl;
        private Image _image;


        public string Description { set => _description = value; }
        public Uri WebShopUrl { set => _webShopUrl = value; }
        public Image Image { set => _image = value; }


        public bool OpenLinkInstantly
        {
            get
            {
                return false;
            }
        }

    }
}
