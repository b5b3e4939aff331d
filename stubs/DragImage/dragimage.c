/* Stands in for the comctl32.dll image-list drag calls (ImageList_BeginDrag, ImageList_DragEnter,
   ImageList_DragLeave, ImageList_EndDrag) under Mono. */

/* The image list and index of the drag begun; Mono has no drag overlay, so nothing is drawn. */
static void *drag_list;
static int drag_index;

/* One drag image at a time: a new one begins only after ImageList_EndDrag. */
int ImageList_BeginDrag(void *list, int index, int x, int y)
{
	if (!list || index < 0 || drag_list)
		return 0;
	drag_list = list;
	drag_index = index;
	return 1;
}

/* Succeeds only while a drag image is begun. */
int ImageList_DragEnter(void *window, int x, int y)
{
	return drag_list != 0;
}

int ImageList_DragLeave(void *window)
{
	return drag_list != 0;
}

void ImageList_EndDrag(void)
{
	drag_list = 0;
}
