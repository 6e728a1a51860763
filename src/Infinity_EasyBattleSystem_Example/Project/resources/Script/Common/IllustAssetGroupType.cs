/*
 * Illustration asset groups with Nothing at -1. Entries 0 to 16 carry a Description string equal
 * to their own name; NFED_0 to NFED_5 (17 to 22) and NFNED_0 to NFNED_4 (23 to 27) carry none, and
 * Max is 28.
 */
using System.ComponentModel;

public enum IllustAssetGroupType
{
	Nothing = -1,

	[Description( "Aaron" )]
	Aaron = 0,
	[Description( "Angela" )]
	Angela,
	[Description( "Ariana" )]
	Ariana,
	[Description( "Chloe" )]
	Chloe,
	[Description( "Edel" )]
	Edel,
	[Description( "Ellina" )]
	Ellina,
	[Description( "Ellisha" )]
	Ellisha,
	[Description( "George" )]
	George,
	[Description( "Harry" )]
	Harry,
	[Description( "Oculus" )]
	Oculus,
	[Description( "Robert" )]
	Robert,
	[Description( "Sanguis" )]
	Sanguis,
	[Description( "Sharon" )]
	Sharon,
	[Description( "Dashwood" )]
	Dashwood,
	[Description( "Tatiana" )]
	Tatiana,
	[Description( "Inanna" )]
	Inanna,
	[Description( "Dumnezeul" )]
	Dumnezeul,
	
	NFED_0,
	NFED_1,
	NFED_2,
	NFED_3,
	NFED_4,
	NFED_5,
	
	NFNED_0,
	NFNED_1,
	NFNED_2,
	NFNED_3,
	NFNED_4,
	
	Max,
}
