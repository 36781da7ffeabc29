/*
 * A filter entry for one tag in a tag tree on top of FilterTagBaseVm, holding the tag, its parent,
 * root, subtags and model in private fields filled through set-only properties.
 */
using System.Collections.Generic;
using BrileRia.Model;
using BrileRia.Services;
using BrileRia.Storage;
using BrileRia.Storage.Settings;
using RecipeDatabaseClient.Models;

namespace BrileRia.ViewModel
{
    public class TagInTreeVm : FilterTagBaseVm
    {
        TagInTreeModel _titM;
        private Tag _thisTag;
        private Tag _parent;
        private Tag _root;
        private List<Tag> _subTags;


        public TagInTreeVm(TagInTreeModel titVm) 
        {
        }


        public override bool HasSublist { get; }

        public TagInTreeModel ThisTagModel
        {
            set => _titM = value;
        }


        public Tag ThisTag
        {
            set => _thisTag = value;
        }


        public Tag Parent
        {
            set => _parent = value;
        }


        public Tag Root
        {
            set => _root = value;
        }


        public List<Tag> SubTags
        {
            set => _subTags = value;
        }


        /// <summary>
        /// Fixed to false, so no tag entry counts as zero in a filter.
        /// </summary>
        public override bool zeroInFilter => false;
    }


}
