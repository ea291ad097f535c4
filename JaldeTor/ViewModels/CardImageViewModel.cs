/*
 * Backs a modal page that shows a single card image. The constructor stores the presenting page
 * and the image source, and ClosePageCommand pops that page's modal stack.
 */
using System.Diagnostics.CodeAnalysis;
using Xamarin.Essentials;
using Xamarin.Forms;
using JaldeTor.Helpers;
using JaldeTor.Interfaces;
using JaldeTor.Models;
using JaldeTor.ViewModels;
using System;
using JaldeTor.Views;

namespace JaldeTor.ViewModels
{
    [SuppressMessage("ReSharper", "InconsistentNaming")]
	public class CardImageViewModel : BaseViewModel
	{
	    readonly Page _page;

	    private ImageSource _cardImage;
	    public ImageSource CardImageSource
	    {
	        get { return _cardImage; }
	        set
	        {
	            _cardImage = value;
	            SetProperty(ref _cardImage, value);
	        }
	    }
	    
        public CardImageViewModel(Page page, ImageSource cardImage)
	    {
	        _page = page;
	        CardImageSource = cardImage;
        }

	    public Command ClosePageCommand
	    {
	        get
	        {
	            // A new command is made on each read. It pops whichever modal is on top of the
	            // stored page's navigation.
	            return new Command(async () =>
	            {
	                await _page.Navigation.PopModalAsync();
	            });
	        }
	    }
    }
}
