/*
 * Receives which confirm-dialog button was chosen, as the dialog's return value.
 */
using UnityEngine;

public interface IModalDialogListener
{
	void DialogReturnValue( ConfirmDialogButtonType type );
}
