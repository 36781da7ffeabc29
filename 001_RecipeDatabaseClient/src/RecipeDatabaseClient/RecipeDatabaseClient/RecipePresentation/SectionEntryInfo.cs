using RecipeDatabaseClient.Models;
using System;

namespace RecipeDatabaseClient.RecipePresentation
{
    public class SectionEntryInfo
    {
        private string _description;  
        private Uri _webShopUrl;
        private Image _image;


        public string Description { get => _description; set => _description = value; }
        public Uri WebShopUrl { get => _webShopUrl; set => _webShopUrl = value; }
        public Image Image { get => _image; set => _image = value; }


        /// <summary>
        /// The info of an ingredient entry: it has no description, image or shop link of its own.
        /// </summary>
        public static SectionEntryInfo Ingredient => new SectionEntryInfo();

        public bool OpenLinkInstantly
        {
            get
            {
                return false;
            }
        }

    }
}
