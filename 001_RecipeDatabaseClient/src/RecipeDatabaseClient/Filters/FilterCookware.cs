/*
 * Cookware filter that keeps several values under one key. The constructor picks the key: the
 * recipe field name by default, or the plain cookware key when recipeFilter is false.
 */
using System;
using System.Collections.Generic;
using RecipeDatabaseClient.Models;

namespace RecipeDatabaseClient.Filters
{
    public class FilterCookware : BaseFilter
    {
        private const string QueryParamRecipe = "recipeentity__supported_cookware";
        private const string QueryParamCCMessage = "cookware";
        private readonly string QueryParam;
        private readonly bool _multipleAllowed;

        protected override bool Multiple
        {
            get => _multipleAllowed;
        }

        public FilterCookware(bool recipeFilter = true)
        {
            _multipleAllowed = true;
            QueryParam = recipeFilter ? "recipeentity__supported_cookware" : "cookware";
        }

        public void Add(Cookware cookware)
        {
            // Sends the base-2 logarithm of the type truncated to an integer, that is, the bit
            // position of a single-bit value: a Type of 8 becomes 3.
            Add(new KeyValuePair<string, string>(QueryParam, ((int) Math.Log((double) cookware.Type, 2.0)).ToString()));
        }
    }
}
